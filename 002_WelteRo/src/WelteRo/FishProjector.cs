/*
 * Swaps the material shader of the attached Projector for the shared fish-projector shader when it
 * wakes.
 */
using UnityEngine;

namespace WelteRo
{
    public class FishProjector : MonoBehaviour
    {
        private Projector _projector;

        private void Awake()
        {
            _projector = GetComponent<Projector>();
            _projector.material.shader = Global.Instance.FindShader(ShaderType.FishProjector);
        }
    }
}
