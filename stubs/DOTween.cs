// Stand-in for the DOTween asset: MainMenuScript names its namespace and calls nothing of it.
namespace DG.Tweening
{
}
