/// <summary>
/// Play-screen manager of the Cubes game. Its gameplay is not in this commit; the class is here
/// so that the store can hand the game back when it closes (StoreController.ReturnGamePlay).
/// </summary>
public class CubesPlayManagerController : PlayController
{
    /// <summary>
    /// Like PopsGameManager's, nothing to do beyond the game going on.
    /// </summary>
    public override void BackGameOption()
    {
    }
}
