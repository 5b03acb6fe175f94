/// <summary>
/// The game's ad placement calls: the points in a game where an ad may be shown.
/// </summary>
public interface AdsPlacement
{
    void OnGamePause();
    void OnGameComplete();
    void OnGameFail();
    void OnMoreGames();
    void OnSettings();
    void OnReplayButton();
    void OnMainMenuButton();
    void OnNextButton();
    void OnLoadingGameplay();
    void OnExit();
}
