using System;
using System.Collections.Generic;

/// <summary>
/// Runs the edit commands of a document and keeps them as undoable edits: the commands run
/// between BeginEdit() and EndEdit() undo and redo together.
/// </summary>
public abstract class CommandHost
{
    private readonly Stack<List<IEditCommand>> undo = new Stack<List<IEditCommand>>();

    private readonly Stack<List<IEditCommand>> redo = new Stack<List<IEditCommand>>();

    private List<IEditCommand> open;

    private int depth;

    /// <summary>
    /// Raised after an edit ends, is undone or is redone.
    /// </summary>
    public event EventHandler Changed;

    /// <summary>
    /// Begins an edit; edits begun inside it belong to it.
    /// </summary>
    public void BeginEdit()
    {
        if (depth++ == 0)
        {
            open = new List<IEditCommand>();
        }
    }

    public void EndEdit()
    {
        if (depth == 0)
        {
            throw new InvalidOperationException("No edit is open.");
        }
        if (--depth == 0)
        {
            List<IEditCommand> edit = open;
            open = null;
            if (edit.Count != 0)
            {
                undo.Push(edit);
                redo.Clear();
                OnChanged();
            }
        }
    }

    /// <summary>
    /// Runs a command as part of the open edit, or as an edit of its own.
    /// </summary>
    public void Run(IEditCommand command)
    {
        BeginEdit();
        command.Run();
        open.Add(command);
        EndEdit();
    }

    public bool CanUndo()
    {
        return undo.Count != 0;
    }

    public bool CanRedo()
    {
        return redo.Count != 0;
    }

    public void Undo()
    {
        List<IEditCommand> edit = undo.Pop();
        for (int index = edit.Count - 1; index >= 0; index--)
        {
            edit[index].Run();
        }
        redo.Push(edit);
        OnChanged();
    }

    public void Redo()
    {
        List<IEditCommand> edit = redo.Pop();
        foreach (IEditCommand command in edit)
        {
            command.Run();
        }
        undo.Push(edit);
        OnChanged();
    }

    protected void OnChanged()
    {
        Changed?.Invoke(this, EventArgs.Empty);
    }
}
