/// <summary>
/// An enemy that GeneratorEnemies can bring back into the sea.
/// </summary>
public interface IEnemy
{
    void Respawn();
}
