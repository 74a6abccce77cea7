using UnityEngine;

/// <summary>
/// Stretches the main texture horizontally by Size each frame, for example Size 0.5 shows half the
/// texture across the mesh.
/// </summary>
public class Life : MonoBehaviour {

	public float Size;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.SetTextureScale(	"_MainTex", new Vector2(Size, 1f));
	}
}
