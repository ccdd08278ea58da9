/// <summary>
/// Base type for events; EventManager routes each by its exact runtime type.
/// </summary>
public class GameEvent {
}
