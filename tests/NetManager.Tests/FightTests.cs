using System.Collections.Generic;
using Fight;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
    [Fact] // JOBS.md #36, #18: the action sequence runs its steps in order over frames
    public void SequenceRunsItsStepsInOrderOverFrames()
    {
        GameObject label = new GameObject("Time");
        ActionManager actions = label.AddComponent<ActionManager>();
        List<string> steps = new List<string>();
        actions.RunAction(Sequence.Create(DelayTime.Create(0.5f),
            CallFunc.Create(() => steps.Add("a@" + Time.time.ToString("0.0"))),
            ScaleTo.Create(1.0f, 2.0f, 2.0f, 2.0f),
            CallFunc.Create(() => steps.Add("b@" + Time.time.ToString("0.0")))));

        Engine.Wait(0.4f, 0.1f);
        Assert.Empty(steps);
        Engine.Wait(0.6f, 0.1f);
        Assert.Equal(new[] { "a@0.5" }, steps);
        Assert.Equal(1.5f, label.transform.localScale.x, 3);
        Engine.Wait(0.5f, 0.1f);
        Assert.Equal(new[] { "a@0.5", "b@1.5" }, steps);
        Assert.Equal(new Vector3(2.0f, 2.0f, 2.0f), label.transform.localScale);
    }

    [Fact]
    public void ActionsStopWhileTheirObjectIsInactiveAndASequenceMayRestartItself()
    {
        GameObject image = new GameObject("ImageAnim");
        ActionManager actions = image.AddComponent<ActionManager>();
        int calls = 0;
        System.Action loop = null;
        loop = () => actions.RunAction(Sequence.Create(DelayTime.Create(0.25f), CallFunc.Create(() => { calls++; loop(); })));
        loop();
        Engine.Wait(1.0f, 0.05f);
        Assert.Equal(4, calls);
        image.SetActive(false);
        Engine.Wait(1.0f, 0.05f);
        Assert.Equal(4, calls);
    }
}
