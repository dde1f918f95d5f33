/*
 * Base for camera image effects. Start disables the component when image effects or the assigned
 * shader are unsupported. The material property builds one hidden Material from shader on first
 * use, and OnDisable destroys it so that the next access builds it again.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [AddComponentMenu("")]
    [RequireComponent(typeof(Camera))]
    public class ImageEffectBase : MonoBehaviour
    {
        /// <summary>
        /// shader在editor面板赋值
        /// </summary>
        public Shader shader;        
        Material m_Material;

        protected virtual void Start ()
        {
            if (!SystemInfo.supportsImageEffects)
            {
                enabled = false;
                return;
            }

            if (!shader || !shader.isSupported)
                enabled = false;
        }

        protected Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(shader);
                    // HideAndDontSave keeps the material out of the hierarchy and out of scene
                    // saving, which is why OnDisable has to destroy it by hand.
                    m_Material.hideFlags = HideFlags.HideAndDontSave;
                }
                return m_Material;
            }
        }

        protected virtual void OnDisable()
        {
            if (m_Material)
            {
                DestroyImmediate(m_Material);
            }
        }
    }
}
