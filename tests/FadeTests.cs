using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FadeTests
{
	[Fact]
	public void FadesOutToBlackAndInToWhiteAtItsSpeed()
	{
		Fade fade = new GameObject("fade").AddComponent<Fade>();
		// Starting fully clear makes the frame count below cover a whole fade to black.
		fade.alpha = 0;
		fade.fadeOut();
		Engine.Frame();
		Assert.True(fade.isOnFade());
		// Starts at one because the frame above already counted.
		int frames = 1;
		while (!fade.isBlack() && frames < 1000) { Engine.Frame(); frames++; }
		Assert.InRange(frames, 199, 201); // 0.3 a second from Awake, 60 frames a second
		fade.fadeIn();
		for (int i = 0; i < 201; i++) Engine.Frame();
		Assert.True(fade.isWhite());
		Assert.False(fade.isOnFade());
	}
}
