/// <summary>
/// Told when a GameConfig file has been downloaded again and reloaded.
/// </summary>
public interface IGameConfigUpdate
{
    void GameConfigUpdateFinish();
}
