/// <summary>
/// Holds three ints, rockSel, rockOpen and mode, filled by the constructor.
/// </summary>
public class RockData {
	public int rockSel, rockOpen, mode;

	public RockData(int rockSel, int rockOpen, int mode) {
		this.rockSel = rockSel;
		this.rockOpen = rockOpen;
		this.mode = mode;
	}
}
