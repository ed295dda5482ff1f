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
}
