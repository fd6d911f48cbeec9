// Stand-in for Unity's scene management: UI_Loading has the using and calls nothing of it.
namespace UnityEngine.SceneManagement;
