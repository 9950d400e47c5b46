using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, through the example's scene and the frame loop.
public class JobTests
{
    // Loads the scene and runs its first frame, as the example does, then presses Play.
    static GameObject Play()
    {
        Scene.Load();
        Engine.Step(1);
        Scene.Find("FiammellaContainer").SetActive(true);
        return Scene.Find("Fiammella");
    }

    [Fact]
    public void MoveTheFlame()
    {
        var fiammella = Play();
        var animator = fiammella.GetComponent<Animator>();

        Engine.Step(10, KeyCode.D);
        Assert.Equal(2f, fiammella.transform.position.x, 3);
        Assert.True(animator.GetBool("dx"));

        Engine.Step(5, KeyCode.DownArrow);
        Assert.Equal(-1f, fiammella.transform.position.y, 3);
        Assert.True(animator.GetBool("front"));
        Assert.False(animator.GetBool("dx"));

        Engine.Step(1);
        Assert.True(animator.GetBool("idle"));
        Assert.False(animator.GetBool("front"));
    }
}
