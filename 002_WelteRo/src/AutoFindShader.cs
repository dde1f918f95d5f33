using UnityEngine;

/// <summary>
/// attach for renderer object. auto set shader type for material
/// </summary>
[RequireComponent(typeof(Renderer))]
public class AutoFindShader : MonoBehaviour 
{
    public ShaderType _shaderType;

    private Renderer _rederer;
    private void Awake()
    {
        _rederer = GetComponent<Renderer>();
    }
    private void Start()
    {
        // Only the first material is changed; Renderer.materials gives per-renderer copies.
        if (_rederer != null && _rederer.materials.Length > 0)
        {
            _rederer.materials[0].shader = Global.Instance.FindShader(_shaderType);
        }
    }
}
