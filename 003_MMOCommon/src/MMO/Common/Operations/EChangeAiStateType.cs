namespace MMO.Common.Operations
{
    /// <summary>
    /// What a change AI state request changes: the AI's state or its aim.
    /// </summary>
    public enum EChangeAiStateType : byte
    {
        State,
        Aim
    }
}
