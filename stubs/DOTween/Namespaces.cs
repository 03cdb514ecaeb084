// Stand-in for DOTween's DG.Tweening.CustomPlugins namespace: PopsGameManager imports it and uses nothing from it, so
// it holds one empty placeholder type (a namespace exists in another assembly only through a type in it).
// (`using DG;` needs nothing here: the namespace DG exists as the parent of DG.Tweening.)
namespace DG.Tweening.CustomPlugins
{
    public static class CustomPluginsPlaceholder
    {
    }
}
