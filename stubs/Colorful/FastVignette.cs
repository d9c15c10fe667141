// Stand-in for the Colorful image effects' FastVignette: a camera effect that is on while the
// component is enabled. Nothing is drawn. Not Colorful's code.
using UnityEngine;

namespace Colorful
{
	public class FastVignette : MonoBehaviour
	{
	}
}
