/*
 * Exercises the People components: small steps added in order to one GameObject that run as a
 * chain. A trigger component starts the chain, and each later component does its work and hands on
 * to the next. Objects are built inactive so every component is in place before activation, then
 * run by stepping Engine frames of Host.FrameTime through Wait. A PeopleEvent marker records its
 * name in done when the chain reaches it, so the list shows which steps were reached and in what
 * order. The engine and Time.timeScale are reset around each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using People;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>People chains built as a scene would hold them, run on the engine's frames.</summary>
public class PeopleTests : IDisposable
{
    /// <summary>
    /// Names recorded by Mark listeners in the order they fire; xUnit builds a fresh instance for
    /// each test, so the list starts empty.
    /// </summary>
    readonly List<string> done = new List<string>();

    /// <summary>
    /// Clears engine state left by earlier tests.
    /// </summary>
    public PeopleTests() => Engine.Reset();
    public void Dispose()
    {
        // One test sets timeScale to 0; restoring it keeps the clocks of later tests running.
        Time.timeScale = 1;
        Engine.Reset();
    }

    static GameObject Obj(string name = "P", Transform parent = null)
    {
        var g = new GameObject(name);
        // The object stays inactive until the test calls SetActive(true), so OnEnable and Start do
        // not run while components are still being added.
        g.SetActive(false);
        g.transform.SetParent(parent);
        return g;
    }

    static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Adds a PeopleEvent whose listener appends name to done when the chain reaches it.
    /// </summary>
    PeopleEvent Mark(GameObject g, string name) => Add<PeopleEvent>(g, e => e.events.AddListener(() => done.Add(name)));

    static void Wait(float seconds)
    {
        // Runs Round(seconds / FrameTime) whole frames, so the simulated time is the nearest
        // multiple of the frame time.
        for (int i = 0; i < Math.Round(seconds / Host.FrameTime); i++) Engine.Frame(Host.FrameTime);
    }

    [Fact]
    public void Chain_HandsOnInOrder_SkipsADisabledStep_AndSelectPassesOn()
    {
        var g = Obj();
        // Steps run in the order they were added: a records, the disabled b is skipped without
        // stopping the chain, and PeopleSelect passes on to c.
        var launch = Add<People_T_Event>(g);
        Mark(g, "a");
        Mark(g, "b").enabled = false;
        Add<PeopleSelect>(g);
        Mark(g, "c");
        g.SetActive(true);
        launch.Launch();
        Assert.Equal(new[] { "a", "c" }, done);
    }

    [Fact]
    public void Triggers_StartEnableAndPhysics2DByTagAndCount()
    {
        var start = Obj("S");
        Add<People_T_Start>(start);
        Mark(start, "start");
        var enable = Obj("E");
        Add<People_T_Enable>(enable);
        Mark(enable, "enable");
        var hit = Obj("H");
        Add<People_T_Physics2D>(hit, p => { p.CollisionEnter = true; p.CollisionTag = "Enemy"; p.triggerCountMax = 2; });
        Mark(hit, "collision");
        var zone = Obj("Z");
        Add<People_T_Physics2D>(zone, p => { p.TriggerEnter = true; p.TriggerTag = "Ball"; });
        Mark(zone, "trigger");
        foreach (var g in new[] { start, enable, hit, zone }) g.SetActive(true);
        // Activation runs OnEnable at once, so only enable has fired; the Start trigger waits for
        // the first frame.
        Assert.Equal(new[] { "enable" }, done);
        Wait(0.1f);
        // Re-enabling fires the enable trigger again, while Start does not repeat.
        enable.SetActive(false);
        enable.SetActive(true);
        Assert.Equal(new[] { "enable", "start", "enable" }, done);
        done.Clear();
        var enemy = new GameObject("Enemy") { tag = "Enemy" };
        // Collision counts only the Enemy tag: the Wall hit is ignored, and three enemy hits fire
        // just twice because triggerCountMax is 2. The trigger zone ignores the untagged Wall and
        // fires for the Ball.
        hit.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject("Wall") });
        for (int i = 0; i < 3; i++) hit.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = enemy });
        zone.SendMessage("OnTriggerEnter2D", Add<Collider2D>(new GameObject("Wall")));
        zone.SendMessage("OnTriggerEnter2D", Add<Collider2D>(new GameObject("Ball") { tag = "Ball" }));
        Assert.Equal(new[] { "collision", "collision", "trigger" }, done);
    }

    [Fact]
    public void ImmediateSteps_EachDoesItsWorkAndHandsOn()
    {
        var g = Obj();
        var launch = Add<People_T_Event>(g);
        var anim = Add<Animation>(Obj("Anim"));
        Add<PeopleAnimation>(g, p => { p.animations = new[] { anim }; p.opers = new[] { new PeopleAnimation.OperStr { oper = PeopleAnimation.Oper.PlayByName, PlayByName = "wave" } }; });
        var animator = Add<Animator>(new GameObject("Animator"));
        Add<PeopleAnimator>(g, p =>
        {
            p.animators = new[] { animator };
            p.animatorParaTriggers = new[] { new PeopleAnimator.AnimatorParaTrigger { name = "go" } };
            p.animatorParaBools = new[] { new PeopleAnimator.AnimatorParaBool { name = "on", value = true } };
        });
        var button = Add<Button>(Obj("Button"));
        button.onClick.AddListener(() => done.Add("clicked"));
        Add<PeopleButton>(g, p => p.button = button);
        Add<PeopleDebug>(g);
        var body = Add<Rigidbody2D>(Obj("Body"));
        // A force of 3 shows as velocity (0, 3, 0) on the unrotated body, and the angular velocity
        // is set directly to 90.
        Add<PeopleForce2D>(g, p => { p.force = 3; p.setAngularVelocity = true; p.angularVelocity = 90; p.targets = new List<Rigidbody2D> { body }; });
        var shown = Obj("Shown");
        Add<PeopleGameObject>(g, p => { p.targets = new List<GameObject> { shown }; p.enableState = true; });
        var behaviour = Add<Camera>(Obj("Cam"));
        // PeopleObject with no other setting leaves its target behaviour disabled.
        Add<PeopleObject>(g, p => p.targets = new List<Behaviour> { behaviour });
        var sprite = Add<SpriteRenderer>(Obj("Sprite"));
        Add<PeopleSpriteRenderer>(g, p => { p.setSortLayer = true; p.sortingLayer = "UI"; p.sprites = new[] { sprite }; });
        var parent = new GameObject("Parent").transform;
        // The prefab itself is inactive; active = true makes its clone active under parent.
        Add<PeopleInstantiate>(g, p => { p.prefabs = new[] { Obj("Prefab") }; p.active = true; p.setParent = true; p.parent = parent; });
        Mark(g, "end");
        g.SetActive(true);
        // Every step here finishes inside this single Launch call, so all effects are checked
        // right after it.
        launch.Launch();
        Assert.Equal("wave", anim.playing);
        Assert.Equal("go", animator.triggers.Single());
        Assert.True(animator.GetBool("on"));
        Assert.Equal(new Vector3(0, 3, 0), (Vector3)body.velocity);
        Assert.Equal(90, body.angularVelocity);
        Assert.True(shown.activeSelf);
        Assert.False(behaviour.enabled);
        Assert.Equal(SortingLayer.NameToID("UI"), sprite.sortingLayerID);
        Assert.True(parent.Find("Prefab(Clone)").gameObject.activeInHierarchy);
        // The button step invokes the click listeners before the chain reaches the end marker.
        Assert.Equal(new[] { "clicked", "end" }, done);
    }

    [Fact]
    public void TimedSteps_HandOnWhenTheirTimeIsDone()
    {
        // Each chain starts when enabled and ends with a marker named after it.
        GameObject Chain(string name, Action<GameObject> steps)
        {
            var g = Obj(name);
            Add<People_T_Enable>(g);
            steps(g);
            Mark(g, name);
            return g;
        }
        var animator = Add<Animator>(new GameObject("Animator"));
        var camera = Add<Camera>(Obj("Camera"));
        var image = Add<Image>(Obj("Image"));
        var parts = Enumerable.Range(0, 3).Select(i => Obj("Part" + i)).ToList();
        var template = Obj("Template");
        var gradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.red, 1) } };
        // Seven timed steps run side by side: a trigger after a 1 s delay, a fixed 1 s delay, a
        // real-time delay between 1 and 1.5 s, a camera colour process, three parts switched on
        // over 1.5 s, an image process of two 0.75 s loops, and three copies created over 1 s.
        var chains = new[]
        {
            Chain("animator", g => Add<PeopleAnimator>(g, p => { p.animators = new[] { animator }; p.delays = new[] { 1f }; p.animatorParaTriggers = new[] { new PeopleAnimator.AnimatorParaTrigger { name = "late" } }; })),
            Chain("delay", g => Add<PeopleDelay>(g, p => p.randomRange = new Vector2(1, 1))),
            Chain("random", g => Add<PeopleDelay>(g, p => { p.randomRange = new Vector2(1, 1.5f); p.realTime = true; })),
            Chain("camera", g => Add<PeopleCamera>(g, p => { p.target = camera; p.controlColor = true; p.processColor = gradient; })),
            Chain("process", g => Add<PeopleGameObjectProcess>(g, p => { p.targets = parts; p.enableState = true; p.ProcessTime = 1.5f; p.randomOrder = false; })),
            Chain("image", g => Add<PeopleImageProcess>(g, p => { p.target = image; p.loop = true; p.loopCount = 2; p.During = 0.75f; p.controlColor = true; p.processColor = gradient; })),
            Chain("creater", g => Add<PeopleCreater>(g, p => { p.prefabs = template; p.count = 3; p.during = 1; })),
        };
        foreach (var g in chains) g.SetActive(true);
        // At 0.5 s nothing has finished. The all-red gradient already colours the camera and the
        // image, two of the three parts are on, and two of the three copies exist.
        Wait(0.5f);
        Assert.Empty(done);
        Assert.Empty(animator.triggers);
        Assert.Equal(Color.red, camera.backgroundColor);
        Assert.Equal(Color.red, image.color);
        Assert.Equal(new[] { true, true, false }, parts.Select(p => p.activeSelf));
        Assert.Equal(2, chains[6].transform.childCount);
        // At 0.9 s nothing has finished yet. At 1.3 s the 1 s steps have finished and the camera
        // is back to black, while the image still needs 1.5 s for its two 0.75 s loops.
        Wait(0.4f);
        Assert.Empty(done);
        Wait(0.4f);
        Assert.Subset(done.ToHashSet(), new HashSet<string> { "animator", "delay", "camera" });
        Assert.DoesNotContain("image", done);
        Assert.Equal("late", animator.triggers.Single());
        Assert.Equal(Color.black, camera.backgroundColor);
        // By 1.8 s every chain has finished, including random, whose upper bound is 1.5 s; the
        // image ends white and all three copies exist.
        Wait(0.5f);
        Assert.Equal(new[] { "animator", "camera", "creater", "delay", "image", "process", "random" }, done.OrderBy(d => d));
        Assert.Equal(Color.white, image.color);
        Assert.Equal(3, chains[6].transform.childCount);
        // With timeScale at 0 scaled time stops, so this chain can only finish because realTime
        // makes it count unscaled frame time.
        Time.timeScale = 0;
        Chain("realTime", g => Add<PeopleImageProcess>(g, p => { p.target = image; p.realTime = true; })).SetActive(true);
        Wait(1.1f);
        Assert.Contains("realTime", done);
    }

    [Fact]
    public void Rules_BreakerChance_SelectCounts_DestroyDefault_SetPosPerAxis()
    {
        // Each chain here is launched as soon as it is built, so its effects can be checked
        // straight away.
        GameObject Chain(string name, Action<GameObject> steps)
        {
            var g = Obj(name);
            var launch = Add<People_T_Event>(g);
            steps(g);
            Mark(g, name);
            g.SetActive(true);
            launch.Launch();
            return g;
        }
        // A passChance of 0 stops the chain before its marker, so blocked never appears in done; a
        // passChance of 1 always passes.
        Chain("blocked", g => Add<PeopleBreaker>(g, p => p.passChance = 0));
        Chain("passed", g => Add<PeopleBreaker>(g, p => p.passChance = 1));
        var objs = Enumerable.Range(0, 3).Select(i => Obj("O" + i)).ToList();
        // selectCount 2 switches on two of the three objects; in the behaviour select below, one
        // of the three cameras ends up disabled.
        Chain("goSelect", g => Add<PeopleGameObjectSelect>(g, p => { p.targets = objs.ToList(); p.selectCount = 2; p.enableState = true; }));
        Assert.Equal(2, objs.Count(o => o.activeSelf));
        var cams = Enumerable.Range(0, 3).Select(i => Add<Camera>(Obj("C" + i))).ToList();
        Chain("objSelect", g => Add<PeopleObjectSelect>(g, p => { p.targets = cams.ToList<Behaviour>(); p.selectCount = 1; }));
        Assert.Equal(1, cams.Count(c => !c.enabled));
        // The default destroy is deferred. The object is still alive when the chain ends, so its
        // marker fires, and it is gone after one frame; Unity's bool conversion reports a
        // destroyed object as false.
        var later = Chain("later", g => Add<PeopleDestroy>(g));
        Assert.True(later);
        Engine.Frame(Host.FrameTime);
        Assert.False(later);
        // Immediate destroys at once, so the object is false straight away and its now marker
        // never fires.
        Assert.False(Chain("now", g => Add<PeopleDestroy>(g, p => p.Immediate = true)));
        var target = new GameObject("Target").transform;
        target.position = new Vector3(5, 6, 7);
        var other = Obj("Other");
        other.transform.position = new Vector3(2, 2, 2);
        // The results match moving each target by target minus the anchor at the origin, (5, 6,
        // 7), on x and z only: (1,1,1) becomes (6,1,8) and (2,2,2) becomes (7,2,9).
        var mover = Chain("setPos", g =>
        {
            g.transform.position = new Vector3(1, 1, 1);
            Add<PeopleSetPos>(g, p => { p.targetObjs_SelfIfNull = new[] { g, other }; p.sourcePos_SelfIfNull = new GameObject("Anchor").transform; p.targetPos = target; p.y = false; });
        });
        Assert.Equal(new Vector3(6, 1, 8), mover.transform.position);
        Assert.Equal(new Vector3(7, 2, 9), other.transform.position);
        Assert.Equal(new[] { "passed", "goSelect", "objSelect", "later", "setPos" }, done);
    }
}
