// Stand-in for the Standard Assets grayscale image effect: a camera component that the game only switches on and off.
// Nothing is drawn here.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
