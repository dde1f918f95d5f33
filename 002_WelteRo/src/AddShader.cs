/*
 * Assigns a shader looked up through Global.Instance to the configured material and hands that
 * material to a SkeletonGraphic, once, in either Awake or Start as _runtime selects.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class AddShader : MonoBehaviour {
    public enum runtime {
        /// <summary>
        /// 在awake的时候添加shader
        /// </summary>
        awake,
        /// <summary>
        /// 在start的时候添加shader
        /// </summary>
        start
    }
    [Header("shader类型")]
    public ShaderType _shadertype;
    /// <summary>
    /// Picks which lifecycle callback runs the setup; the other callback does nothing.
    /// </summary>
    public runtime _runtime;
	public Material _material;
    //spine有自己的专属shader 不能使用通用ugui中的shader
    public SkeletonGraphic _skeletonGraphic;
    public SkeletonAnimation _skeletonAnimation;

	// Use this for initialization
	void Awake () {
        if (_runtime == runtime.awake)
            SetMaterialShader();
    }
	
	void Start () {
        if (_runtime == runtime.start)
            SetMaterialShader();
    }

    void SetMaterialShader() {
        if (_skeletonGraphic != null && _material != null)
        {
            // The local refers to the same Material object, so the shader change applies to
            // _material itself.
            Material material = _material;
            material.shader = Global.Instance.FindShader(ShaderType.SkeletonGraphic);
            _skeletonGraphic.material = material;

        }
    }
}
