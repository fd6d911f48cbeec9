// Stand-in for DOTween: UI_Credits has the using and calls nothing of it.
namespace DG.Tweening { }
