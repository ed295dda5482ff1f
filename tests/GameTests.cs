/*
 * Tests the game through Engine.Frame and Engine.Click. Each test starts from Begin's fresh scene,
 * where seven boats already exist, then places boats by hand, clicks tube buttons and steps
 * frames. It then checks positions, headings, radar blips, lights, score counts and the
 * debriefing. Place and Fire set up moves, Frames steps time, and Near compares vectors within
 * 0.0001. Sunk boats are checked with ==null, which Object's operator makes true once the
 * end-of-frame Destroy has run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one after another: the score lives in statics.
public class GameTests
{
    Control control;
    Segnapunti score;

    public GameTests() {
        Begin();
    }

    // A fresh scene and score, played for one frame.
    void Begin() {
        // Seed 1 makes every random draw the game makes repeat across runs and tests.
        Random.InitState(1);
        // Each test gets a new score, since Control.segnapunti is static and would otherwise carry
        // counts over.
        score=Control.segnapunti=new Segnapunti();
        control=Scene.Build();
        Engine.Frame();
    }

    Submarine Place(int i, float x, float y) {
        control.Sottomarini[i].transform.localPosition=new Vector3(x, y);
        return control.Sottomarini[i];
    }

    /// <summary>
    /// Flooding comes first, since a dry tube fires nothing; Last is the newest tagged object,
    /// because Engine.objects keeps creation order.
    /// </summary>
    static Transform Fire(GestioneSiluro tube) {
        Scene.Click(tube, false);
        Scene.Click(tube, true);
        return GameObject.FindGameObjectsWithTag("Torpedo").Last().transform;
    }

    static void Frames(int n) {
        for (int i=0;i<n;i++)
            Engine.Frame();
    }

    static void Near(Vector3 expected, Vector3 actual) {
        Assert.InRange((expected-actual).magnitude, 0, 0.0001f);
    }

    Debriefing Debriefing() {
        return control.debriefing.GetComponent<Debriefing>();
    }

    [Fact]
    public void StartMakesSixFriendsBoundToTheRadarsAndOneEnemy() {
        Assert.Equal(7, control.Sottomarini.Count(s => s!=null));
        for (int i=0;i<6;i++) {
            Assert.Same(control.Sottomarini[i], control.Radari[i].sub);
            Assert.Same(control.Radari[i], control.Sottomarini[i].myradar);
        }
        Assert.True(control.Sottomarini[6].Bastardo);
        Assert.False(control.Subcampione.activeSelf);
    }

    [Fact]
    public void BoatsPatrolTowardTheirTargetUntilTheGameEnds() {
        Submarine s=Place(0, 2, 0);
        Engine.Frame();
        // One frame at 0.02 s moves the boat speed*0.02 along -x from (2, 0), and its local up (0,
        // 1) turns to (-1, 0).
        Vector3 moved=new Vector3(2-Submarine.speed*0.02f, 0);
        Near(moved, s.transform.localPosition);
        Near(new Vector3(-1, 0), s.transform.rotation*new Vector3(0, 1));
        control.running=false;
        Engine.Frame();
        Near(moved, s.transform.localPosition);
    }

    [Fact]
    public void RadarShowsBoatsAndTorpedoesInRangeBlinkingAndNothingOnceDead() {
        // Boats 2 to 6 sit about eight units from boat 0 and do not show; boat 0 itself, boat 1
        // one unit east, and boat 0's torpedo make the three blips, the one-unit gap showing as
        // 0.5.
        for (int i=2;i<7;i++)
            Place(i, 4, i-3);
        Place(0, -4, -4).SpawnTorpedo(true);
        Place(1, -3, -4);
        Engine.Frame();
        Transform screen=control.Radari[0].originedegliassi.transform;
        Transform[] blips=screen.Cast<Transform>().ToArray();
        Assert.Equal(3, blips.Length);
        Near(new Vector3(0, 0), blips[0].localPosition);
        Near(new Vector3(0.5f, 0), blips[1].localPosition);
        Assert.InRange(blips[1].GetComponent<SpriteRenderer>().color.a, 0.5f, 1);
        Assert.Equal(Color.red, blips[2].GetComponent<SpriteRenderer>().color);
        // The torpedo blip is red and scaled 0.6, which Program's radar command prints as a
        // torpedo because its x scale is below 1.
        Assert.Equal(Vector3.one*0.6f, blips[2].localScale);
        control.Radari[0].working=false;
        Engine.Frame();
        Assert.Empty(screen);
    }

    [Fact]
    public void FloodingLightsTheTubeAndCountsItWastedOnce() {
        GestioneSiluro tube=control.Radari[0].prua;
        Scene.Click(tube, false);
        // A second flood click changes nothing: TubesWasted stays 1.
        Scene.Click(tube, false);
        Assert.Equal(1, tube.spiaInondato.color.a);
        Assert.Equal(1, score.TubesWasted);
    }

    [Fact]
    public void FiringAFloodedTubeLaunchesOneTorpedoAlongTheHeading() {
        Submarine s=control.Sottomarini[0];
        Radar r=control.Radari[0];
        Scene.Click(r.prua, true);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Torpedo"));
        foreach (GestioneSiluro tube in new[] { r.prua, r.poppa }) {
            // A torpedo moves 2.5 times the boat's speed per frame along the boat's heading; the
            // stern one moves the opposite way.
            Vector3 step=s.transform.rotation*new Vector3(0, 2.5f*Submarine.speed*0.02f);
            Transform t=Fire(tube);
            Vector3 start=t.position;
            Near((tube.prua ? s.Prua : s.Poppa).transform.position, start);
            Engine.Frame();
            Near(tube.prua ? start+step : start-step, t.position);
        }
        Scene.Click(r.prua, true);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Torpedo").Length);
        // 12 at start less the two fired; the third fire click on an emptied tube launches
        // nothing.
        Assert.Equal(10, score.TorpedoLeft);
        Assert.Equal(2, score.TorpedoWasted);
        Assert.Equal(0, score.TubesWasted);
        Assert.Equal(0.33f, r.prua.spiaPresente.color.a);
    }

    [Fact]
    public void HitsSinkBothAndCountKillsAndLosses() {
        Submarine enemy=control.Sottomarini[6], friend=control.Sottomarini[1];
        Transform a=Fire(control.Radari[0].prua), b=Fire(control.Radari[1].prua);
        Frames(10);
        enemy.transform.localPosition=a.position;
        friend.transform.localPosition=b.position;
        Engine.Frame();
        // Object's == treats a destroyed object as null, so this checks that both sank within the
        // frame.
        Assert.True(enemy==null && friend==null);
        // A sunk boat's tube neither floods nor fires.
        Scene.Click(control.Radari[1].poppa, false);
        Scene.Click(control.Radari[1].poppa, true);
        Assert.Equal(0, score.TubesWasted);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Torpedo"));
        Assert.Equal(1, score.Killings);
        Assert.Equal(1, score.Losses);
        // Only the torpedo that hit the friend counts as wasted.
        Assert.Equal(1, score.TorpedoWasted);
        Assert.False(control.Radari[1].working);
        Assert.True(control.Radari[1].noise.activeSelf);
        // Two fired, and radar 1's unfired stern tube lost with its boat.
        Assert.Equal(9, score.TorpedoLeft);
    }

    [Fact]
    public void GameEndsInVictoryOnTheLastKillAndInDefeatOnTheThirdLoss() {
        Place(0, 0, 0);
        Place(6, 0, 0);
        Frames(3);
        Assert.Equal("VITTORIA", Debriefing().victory.text);
        Vector3 p=control.Sottomarini[1].transform.localPosition;
        Engine.Frame();
        Assert.Equal(p, control.Sottomarini[1].transform.localPosition);

        Begin();
        Place(0, 0, 0);
        Place(1, 0, 0);
        Frames(3);
        // Two losses so far, so the game goes on.
        Assert.True(control.running);
        // The third loss sinks the enemy too: the defeat test comes after the win test.
        Place(2, 2, 2);
        Place(6, 2, 2);
        Frames(3);
        Assert.Equal("SCONFITTA", Debriefing().victory.text);
        Assert.False(control.running);
    }

    [Fact]
    public void DebriefingFillsInTimeCountsAndScore() {
        foreach (Radar r in control.Radari) {
            Fire(r.prua);
            Fire(r.poppa);
        }
        // Firing all twelve torpedoes ends the game on the next frame, as a defeat.
        Engine.Frame();
        Assert.True(control.debriefing.activeSelf);
        // The counts are overwritten after the debriefing opens; the next frame writes them into
        // its text, with 65 s shown as 1:05.
        score.Time=65;
        score.Killings=score.Losses=score.TorpedoWasted=1;
        score.TubesWasted=2;
        Engine.Frame();
        Assert.Equal("SCONFITTA", Debriefing().victory.text);
        Assert.Equal("Time 1:05\nSunk 1/1\nBoats lost 1\nRadars lost 1\nTorpedoes wasted 1\nTubes wasted 2\nScore 610", Debriefing().text.text);
    }
}
