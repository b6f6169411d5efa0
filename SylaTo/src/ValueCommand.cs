using System;

/// <summary>
/// Runs its function on its value and keeps what the function returns, so that the next run
/// applies the value that undoes the last one.
/// </summary>
public sealed class ValueCommand<T> : IEditCommand
{
    private T value;

    private readonly Func<T, T> apply;

    public ValueCommand(T value, Func<T, T> apply)
    {
        this.value = value;
        this.apply = apply;
    }

    public void Run()
    {
        value = apply(value);
    }
}
