/// <summary>
/// State of a bubble. Only Normal bubbles are part of the grid: the shooter hits them and the
/// attachment search walks them. Fly is a bubble waiting in or flying from the shooter, Free one
/// falling off screen, Boom one playing its explosion before it goes back to the pool.
/// </summary>
public enum BallType {
    Normal,
    Free,
    Fly,
    Boom
}
