/// <summary>
/// Starts the connection through GooglePlayConnection's shared instance.
/// </summary>
public static class NativesPluginControl {
	public static void InitConnect() {
		GooglePlayConnection.Instance.Connect();
	}
}
