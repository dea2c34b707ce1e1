/*
 * Queues thin and wide line segments on the XZ plane during a frame and draws them with
 * immediate-mode GL after the camera renders. AddWideLine builds a flat quad around a segment, and
 * AddWideLineGlueToLast starts a quad from the end edge of the latest AddWideLine quad so chains
 * join without gaps. OnPostRender draws both queues and then empties them, so lines must be added
 * again every frame.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour {

	private Material mat;
	private int linecount = 0;
	private int widelinecount = 0;
	/// <summary>
	/// Each slot is one thin segment: x and y are the start point's X and Z, width and height the
	/// end point's X and Z.
	/// </summary>
	private Rect[] lineposition = new Rect[80*16];
	private Color[] linecolor = new Color[80*16];
	/// <summary>
	/// Eight floats (four corner X,Z pairs) per wide segment here and four colour floats below, so
	/// both arrays hold 1280 segments.
	/// </summary>
	private float[] widelineposition = new float[640*16];
	private float[] widelinecolor = new float[320*16];
	/// <summary>
	/// End-edge corners written by the latest AddWideLine, read by AddWideLineGlueToLast.
	/// </summary>
	private float[] glue = new float[4];
	private Vector3[] v = new Vector3[3];
	private float width = 0.025f;

	/// <summary>
	/// Uses the given material for GL drawing and on the mesh renderer, adding one if absent, and
	/// leaves the component disabled.
	/// </summary>
	public void Init(Material m){
		
		MeshRenderer msh = (MeshRenderer)GetComponent("MeshRenderer");
		
		if (!msh)
		{
			msh = (MeshRenderer)gameObject.AddComponent("MeshRenderer");
		}
		
		mat = m;
		msh.material = mat;
		enabled = false;
	}

	public void AddLine(Rect pos,Color col){
		lineposition[linecount] = pos;
		linecolor[linecount] = col;
		linecount++;
		// Once full, the count is held on the last slot so further additions overwrite it instead
		// of running past the array.
		if (linecount == 80*16) {
			linecount = 80*16-1;
		}
	}

	public void AddWideLine(float[] pos,float[] col){
	
		v[0].x = pos[0]-pos[2];
		v[0].y = 0;
		v[0].z = pos[1]-pos[3];
		v[0].Normalize();
		v[1].x = 0;
		v[1].y = 1;
		v[1].z = 0;
		// v[0] is the flat direction from end to start; crossing it with up gives the horizontal
		// perpendicular. For pos (0,0,1,0) the perpendicular is (0,0,-1), giving corners
		// (0,0.025), (0,-0.025), (1,-0.025), (1,0.025) in order around the quad.
		v[2] = Vector3.Cross(v[0],v[1]);
		v[2].Normalize();
		
		widelineposition[widelinecount*8+0] = pos[0] - v[2].x*width;
		widelineposition[widelinecount*8+1] = pos[1] - v[2].z*width;
		widelineposition[widelinecount*8+2] = pos[0] + v[2].x*width;
		widelineposition[widelinecount*8+3] = pos[1] + v[2].z*width;
		
		glue[0] = widelineposition[widelinecount*8+4] = pos[2] + v[2].x*width;
		glue[1] = widelineposition[widelinecount*8+5] = pos[3] + v[2].z*width;
		glue[2] = widelineposition[widelinecount*8+6] = pos[2] - v[2].x*width;
		glue[3] = widelineposition[widelinecount*8+7] = pos[3] - v[2].z*width;

		widelinecolor[widelinecount*4+0] = col[0];
		widelinecolor[widelinecount*4+1] = col[1];
		widelinecolor[widelinecount*4+2] = col[2];
		widelinecolor[widelinecount*4+3] = col[3];
		widelinecount++;
		if (widelinecount == 80*16) {
			widelinecount = 80*16-1;
		}
	}
	
	public void AddWideLineGlueToLast(float[] pos,float[] col){

		v[0].x = pos[0]-pos[2];
		v[0].y = 0;
		v[0].z = pos[1]-pos[3];
		v[0].Normalize();
		v[1].x = 0;
		v[1].y = 1;
		v[1].z = 0;
		v[2] = Vector3.Cross(v[0],v[1]);
		v[2].Normalize();
		
		// The stored end corners go in swapped order, so corner 0 is start minus the perpendicular
		// as in AddWideLine and the shared edge matches exactly; pos[0] and pos[1] only set the
		// direction here.
		widelineposition[widelinecount*8 + 2] = glue[0];
		widelineposition[widelinecount*8 + 3] = glue[1];
		widelineposition[widelinecount*8 + 0] = glue[2];
		widelineposition[widelinecount*8 + 1] = glue[3];

		widelineposition[widelinecount*8 + 4] = pos[2] + v[2].x*width;
		widelineposition[widelinecount*8 + 5] = pos[3] + v[2].z*width;
		widelineposition[widelinecount*8 + 6] = pos[2] - v[2].x*width;
		widelineposition[widelinecount*8 + 7] = pos[3] - v[2].z*width;
		
		widelinecolor[widelinecount*4+0] = col[0];
		widelinecolor[widelinecount*4+1] = col[1];
		widelinecolor[widelinecount*4+2] = col[2];
		widelinecolor[widelinecount*4+3] = col[3];
		widelinecount++;
		if (widelinecount == 80*16) {
			widelinecount = 80*16-1;
		}
	}
	
	void Update (){
		
	}
	
	void OnPostRender(){
		
		DrawLines();
		DrawWideLines();
		
		linecount = 0;
		widelinecount = 0;
		
	}

	
	void DrawLines(){
		if (mat == null) {
			mat = new Material( "Shader \"Lines/Colored Blended\" {" +
			                   "SubShader { Pass {" +
			                   "     Blend SrcAlpha OneMinusSrcAlpha" +
			                   "     ZWrite Off Cull Off Fog { Mode Off }" +
			                   "     BindChannels {" +
			                   "      Bind \"vertex\", vertex Bind \"color\", color }} } }" ); 
			mat.hideFlags = HideFlags.HideAndDontSave;
			mat.shader.hideFlags = HideFlags.HideAndDontSave;
		}

		mat.SetPass (0);
		for (int i = 0; i< linecount; i++) {
			GL.Color (linecolor [i]);
			// Runs once with j 0, so thin lines lie at height 0 while wide quads sit at 0.001.
			for (int j = 0; j<1; j++) {
				GL.Begin (GL.LINES);
				GL.Vertex3 (lineposition [i].x,0.001f*j, lineposition [i].y);
				GL.Vertex3 (lineposition [i].width, 0.001f*j, lineposition [i].height);
				GL.End ();
			}
		}
	}
	
	void DrawWideLines(){

		if (mat == null) {
			mat = new Material( "Shader \"Lines/Colored Blended\" {" +
			                   "SubShader { Pass {" +
			                   "     Blend SrcAlpha OneMinusSrcAlpha" +
			                   "     ZWrite On Cull On Fog { Mode Off }" +
			                   "     BindChannels {" +
			                   "      Bind \"vertex\", vertex Bind \"color\", color }} } }" ); 
			mat.hideFlags = HideFlags.HideAndDontSave;
			mat.shader.hideFlags = HideFlags.HideAndDontSave;
		}
		
		mat.SetPass (0);
		GL.Begin (GL.QUADS);
		// i steps through colour floats four at a time; i*2 is the segment's eight-float position
		// block.
		for (int i = 0; i<widelinecount*4; i+=4) {
			Color col;
			// The first two corners take the previous segment's colour (the first segment uses its
			// own) and the last two this segment's, so colours blend along a glued chain.
			int index = i -4;
			if (index < 0){
				index = 0;
			}
				col.r = widelinecolor [(index)+0];
				col.g = widelinecolor [(index)+1];
				col.b = widelinecolor [(index)+2];
				col.a = widelinecolor [(index)+3];
				GL.Color (col);
				
				GL.Vertex3 (widelineposition [i*2],0.001f, widelineposition [i*2 + 1]);
				GL.Vertex3 (widelineposition [i*2 + 2],0.001f, widelineposition [i*2 + 3]);
				col.r = widelinecolor [(i)+0];
				col.g = widelinecolor [(i)+1];
				col.b = widelinecolor [(i)+2];
				col.a = widelinecolor [(i)+3];
				GL.Color (col);
				
				GL.Vertex3 (widelineposition [i*2+ 4],0.001f, widelineposition [i*2 + 5]);
				GL.Vertex3 (widelineposition [i*2 + 6],0.001f, widelineposition [i*2 + 7]);
		}
		GL.End ();
	}
}
