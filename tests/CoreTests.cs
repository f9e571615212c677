/*
 * Checks the core pieces of the game: how the event hub adds, removes and clears handlers, how the
 * generic state machine defers a change through its Begin and End hooks, the enemy state machine's
 * transition table, and the talent page rules driven by clicks. The first two tests build their
 * objects directly and read counters or a log. The last two go through Play.Load, which wipes
 * saved data and singletons before it loads a scene, so any saved values go in its callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The parts that every job rests on: the event hub and the two state machines.
/// </summary>
public class CoreTests
{
    /// <summary>
    /// Two instance methods on one object let the test see whether removing one delegate also takes
    /// out the other method of the same owner.
    /// </summary>
    private class Owner
    {
        public int a;
        public int b;
        /// <summary>
        /// The cast means every notify on an event these handlers hear must carry an int.
        /// </summary>
        public void A(object value) { a += (int)value; }
        public void B(object value) { b += (int)value; }
    }

    /// <summary>
    /// The counter is static, so it sums calls from every test in the run.
    /// </summary>
    private static int staticCalls;
    private static void Static(object value) { staticCalls++; }

    [Fact]
    public void EventHubFiresEachRegistrationAndRemovesTheNamedHandler()
    {
        RoleEventManagerText hub = new RoleEventManagerText();
        Owner owner = new Owner();
        hub.RegisterMessageHandle(1, owner.A);
        // A second registration of the same delegate is kept, so one notify adds 1 twice and a
        // reaches 2.
        hub.RegisterMessageHandle(1, owner.A);
        hub.RegisterMessageHandle(1, owner.B);
        hub.RegisterMessageHandle(1, Static);
        hub.NotifyEvent(1, 1);
        Assert.Equal(2, owner.a);
        Assert.Equal(1, owner.b);
        // A handler made from a static method is expected not to run, even though it was
        // registered on the same event.
        Assert.Equal(0, staticCalls);

        // One registration of the named method goes; the owner's other method stays.
        hub.UnRegisterHandler(1, owner.A);
        hub.NotifyEvent(1, 1);
        // With one registration of A left, a goes from 2 to 3 and b from 1 to 2.
        Assert.Equal(3, owner.a);
        Assert.Equal(2, owner.b);

        hub.UnRegisterAllMessageHandle();
        hub.NotifyEvent(1, 1);
        // After clearing, a notify changes nothing and a stays at 3.
        Assert.Equal(3, owner.a);
    }

    /// <summary>
    /// Writes each Begin and End to the shared log under its StateName, so the order of hooks
    /// across a change can be read back.
    /// </summary>
    private class Probe : state
    {
        private readonly List<string> log;

        public Probe(StateType type, List<string> log) : base(type) { this.log = log; }
        public override void Begin() { log.Add(StateName + " begins"); }
        public override void End() { log.Add(StateName + " ends"); }
    }

    [Fact]
    public void StateChangeTakesEffectAtTheNextUpdateEndingTheOldFirst()
    {
        List<string> log = new List<string>();
        StateMechine machine = new StateMechine();
        machine.StateDic.Add(StateType.Run, new Probe(StateType.Run, log));
        machine.StateDic.Add(StateType.Pause, new Probe(StateType.Pause, log));
        machine.ChangeState(StateType.Run);
        // ChangeState only records the request, and nothing is current until the next Update.
        Assert.Null(machine.mCurrentState);
        machine.Update();
        machine.ChangeState(StateType.Pause);
        // Run stays current after the second request until Update runs.
        Assert.Equal(StateType.Run, machine.mCurrentState.StateName);
        machine.Update();
        // The old state's End comes before the new state's Begin.
        Assert.Equal(new[] { "Run begins", "Run ends", "Pause begins" }, log);

        // A state not in the table changes nothing.
        machine.ChangeState(StateType.Over);
        machine.Update();
        // After the unknown request and an Update, Pause is still current.
        Assert.Equal(StateType.Pause, machine.mCurrentState.StateName);
    }

    [Fact]
    public void EnemyStateMachineTakesOnlyTheTransitionsAdded()
    {
        Play.Load("Scence1");
        EnemyControl enemy = pool.instance.Get("NormalEnemy", new Vector3(5f, -4f, -1f), Quaternion.identity).GetComponent<EnemyControl>();
        // A NormalEnemy taken from the pool starts in Run.
        Assert.Equal(StateId.Run, enemy.fsm.CurrentState.ID);
        enemy.fsm.PerformTransition(Transition.Tofly);
        // Run has no Tofly entry, so the request is ignored.
        Assert.Equal(StateId.Run, enemy.fsm.CurrentState.ID);
        enemy.fsm.PerformTransition(Transition.BeCatch);
        Assert.Equal(StateId.Catch, enemy.fsm.CurrentState.ID);
        // Entering Catch makes the rigidbody kinematic.
        Assert.True(enemy.GetComponent<Rigidbody>().isKinematic);
        enemy.fsm.PerformTransition(Transition.IsDead);
        // Catch has no IsDead entry, so the enemy stays caught.
        Assert.Equal(StateId.Catch, enemy.fsm.CurrentState.ID);

        // The first mapping of a transition stays, and the null markers are never stored.
        FSMState run = enemy.fsm.stateDic[StateId.Run];
        run.AddTransition(Transition.BeCatch, StateId.Death);
        run.AddTransition(Transition.NullTransition, StateId.Fly);
        // BeCatch still leads to Catch, so adding a Death mapping after it had no effect.
        Assert.Equal(StateId.Catch, run.GetPutOutState(Transition.BeCatch));
        Assert.Equal(StateId.NullStateId, run.GetPutOutState(Transition.NullTransition));
    }

    /// <summary>
    /// BasePanel's rules on a talent page: prerequisite, branch and gold refusals, the saved string
    /// read back, and Reset.
    /// </summary>
    [Fact]
    public void TalentRulesRefuseWithTheirMessagesAndResetClearsThePage()
    {
        Play.Load("Scence0", () =>
        {
            // Load clears saved data first, so the gold and talent string are seeded inside its
            // callback.
            PlayerPrefs.SetInt("Gold", 70);
            PlayerPrefs.SetString("tf1", "111100000");
        });
        Game.Click("ShopButton");
        // Talent3 reads as activated and Talent4 does not, matching the fourth and fifth
        // characters of the saved string.
        Assert.True(Play.Find<Item>("Talent3").activation);
        Assert.False(Play.Find<Item>("Talent4").activation);

        Game.Click("Talent6");
        Game.Click("Upgrade");
        Assert.Equal("请先升级前置天赋!", Play.Text("UpgradeLabel"));
        Game.Click("Talent8");
        Game.Click("Upgrade");
        Assert.Equal("分支天赋只能选一种！", Play.Text("UpgradeLabel"));
        Game.Click("Talent4");
        Game.Click("Upgrade");
        Assert.Equal("金币不足！", Play.Text("UpgradeLabel"));
        // None of the three refusals took any gold.
        Assert.Equal("70", Play.Text("Gold"));

        Game.Click("Talent0");
        // An activated talent disables the Upgrade collider.
        Assert.False(Play.Find<BoxCollider>("Upgrade").enabled);
        Game.Click("ResetButton");
        Assert.True(Play.Find<BoxCollider>("Upgrade").enabled);
        Assert.Equal(0.8f, Play.Find<UISprite>("Lock").alpha);
        Game.Click("tf2Button");
        Assert.Equal("000000000", PlayerPrefs.GetString("tf1"));
        // Leaving for the second page saves the cleared first page, and Reset left the gold at 70.
        Assert.Equal("70", Play.Text("Gold"));
    }
}
