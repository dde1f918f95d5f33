/*
 * A maskable UI graphic whose mesh is always empty, so it draws nothing but can still take
 * raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class Empty4Raycast : MaskableGraphic
	{
		protected Empty4Raycast()
		{
			useLegacyMeshGeneration = false;
		}
		protected override void OnPopulateMesh (VertexHelper toFill)
		{
			toFill.Clear ();
		}
	}
}
