// Stand-in for Unity's UI, so that the namespace switchToRobot imports exists.
namespace UnityEngine.UI;

public class Slider : MonoBehaviour { }
