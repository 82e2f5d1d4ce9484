// Stand-in for DOTween's TweenCallback delegate (written from its callers, not DOTween's code).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
