namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// The render state an entity sets for itself and its children, as commands.
    /// </summary>
    public sealed class EntityAttributes
    {
        private readonly SceneList commands = new SceneList();

        public EntityAttributes(ModifierList modifiers)
        {
            foreach (object modifier in modifiers)
            {
                RenderContext command = modifier as RenderContext ?? (modifier as IStyleModifier)?.GetCommand();
                if (command != null)
                {
                    commands.Add(command);
                }
            }
        }

        public SceneList GetCommands()
        {
            return commands;
        }
    }
}
