/// <summary>
/// World main type as a byte; 84 carries the task commands.
/// </summary>
public enum worldCommand : byte
{
    WORLD_TASK_CMD = 84,
}
