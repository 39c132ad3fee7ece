using UnityEngine;

public class LayerTextMesh : MonoBehaviour {

    public int SortLayer;

	/// <summary>
	/// Overrides the renderer's sorting order so text meshes draw in the right order among sprites.
	/// </summary>
	void Start () {

        Renderer gameObjectRenderer = gameObject.GetComponent<Renderer>();
        if (gameObjectRenderer != null)
        {
            gameObjectRenderer.sortingOrder = SortLayer;
        }
    }
}
