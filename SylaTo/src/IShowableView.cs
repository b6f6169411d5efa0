/*
 * Declares a shown view with heading, footer, prompt and value, plus a Shown event.
 */
using System;

interface IShowableView : IFormBase
{
    event EventHandler Shown;

    string Heading { get; set; }

    string Footer { get; set; }

    string Prompt { get; set; }

    int Value { get; set; }

    bool Visible { get; }

    bool Enabled { get; set; }

    /// <summary>
    /// The new modifier hides same-named IFormBase members, so calls through this interface bind
    /// here.
    /// </summary>
    new void Hide();

    new void Refresh();

    new void Show();
}
