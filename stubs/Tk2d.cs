// Stand-in for the 2D sprite toolkit: a sprite's id in its collection, a text mesh's text, and a
// sprite animator that records that it plays.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool Playing { get; private set; }
	public void Play() { Playing = true; }
}
