using UnityEngine;
using Xunit;

public class BootTests : SceneTest
{
    [Fact]
    public void NewPlayerSeesTheProfileMenuAndReturningPlayerTheMainMenu()
    {
        Boot(null);
        Assert.NotNull(Root("PlayerProfileMenu(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
        Assert.Null(Root("MainMenu(Clone)"));

        Scene.Reset();
        UFEBridgeScript bridge = Boot();
        Assert.NotNull(Root("MainMenu(Clone)"));
        Assert.NotNull(Root("UFE Bridge(Clone)"));
        Assert.Same(bridge, UFEBridgeScript.instance);
        NoErrors();
    }
}
