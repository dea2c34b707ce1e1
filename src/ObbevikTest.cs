using UnityEngine;

/// <summary>
/// The game's top level in the venue: opens the store popup like the front end controller, draws
/// the aim line from the cue ball to the ghost ball while enabled, and takes the replay position.
/// </summary>
public class ObbevikTest : FrontEndControl
{
	public float videoPosition;
	PlayerControl playerControl;
	DrawLine line;

	void Start()
	{
		playerControl = FindObjectOfType<PlayerControl>();
	}

	public void SetLine(DrawLine drawLine)
	{
		line = drawLine;
	}

	public void SetVideoBar()
	{
		videoPosition = playerControl.videoTrack.value;
	}

	void Update()
	{
		if (line && playerControl.initialised)
		{
			Vector3 from = playerControl.cueBall.position;
			Vector3 to = playerControl.ghostBall.position;
			line.AddLine(new Rect(from.x, from.z, to.x, to.z), Color.white);
		}
	}
}
