/*
 * Event delegate that carries a SerializedEventArgs and is marked serializable.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
[Serializable]
public delegate void SerializedEventHandler(object sender, SerializedEventArgs e);
