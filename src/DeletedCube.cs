/// <summary>
/// Holds i, j, a cube number and a cube code, and nothing more.
/// </summary>
public class DeletedCube {
	public int i;
	public int j;
	public int cubeNumber;
	public string cubeCode;
}
