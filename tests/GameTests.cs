using UnityEngine;
using Xunit;

// One class, so the tests run one after another: the score lives in statics.
public class GameTests
{
    Control control;

    public GameTests() {
        Random.InitState(1);
        Control.segnapunti=new Segnapunti();
        control=Scene.Build();
        Engine.Frame();
    }

    [Fact]
    public void StartMakesSixFriendsBoundToTheRadarsAndOneEnemy() {
        Assert.Equal(7, control.Sottomarini.Count);
        for (int i=0;i<6;i++) {
            Assert.Same(control.Sottomarini[i], control.Radari[i].sub);
            Assert.Same(control.Radari[i], control.Sottomarini[i].myradar);
            Assert.False(control.Sottomarini[i].Bastardo);
        }
        Assert.True(control.Sottomarini[6].Bastardo);
        Assert.True(control.Sottomarini.TrueForAll(s => s!=null));
        Assert.False(control.Subcampione.activeSelf);
    }

    [Fact]
    public void DebriefingFillsInTimeCountsAndScore() {
        foreach (Radar r in control.Radari)
            foreach (GestioneSiluro tube in new[] { r.prua, r.poppa }) {
                Scene.Click(tube, false);
                Scene.Click(tube, true);
            }
        Engine.Frame();
        Assert.True(control.debriefing.activeSelf);
        Segnapunti s=Control.segnapunti;
        s.Time=65;
        s.Killings=s.Losses=s.TorpedoWasted=1;
        s.TubesWasted=2;
        Engine.Frame();
        Debriefing d=control.debriefing.GetComponent<Debriefing>();
        Assert.Equal("SCONFITTA", d.victory.text);
        Assert.Equal("Time 1:05\nSunk 1/1\nBoats lost 1\nRadars lost 1\nTorpedoes wasted 1\nTubes wasted 2\nScore 610", d.text.text);
    }
}
