/*
 * At start, sets the renderer's first shared material to queue, then overwrites each shared
 * material's queue from queues, up to the shorter array.
 */
using UnityEngine;

[AddComponentMenu("Effects/SetRenderQueue")]
[RequireComponent(typeof(Renderer))]
public class SetRenderQueue : MonoBehaviour {
	public int[] queues;
	public int queue=1;
 
    protected void Start() {
        if (!renderer || !renderer.sharedMaterial || queues == null)
            return;       
		renderer.sharedMaterial.renderQueue = queue;
        for (var i = 0; i < queues.Length && i < renderer.sharedMaterials.Length; i++)
            renderer.sharedMaterials[i].renderQueue = queues[i];
    }	
	 
}
