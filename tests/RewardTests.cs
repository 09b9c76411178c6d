using System;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
    RenAnimation FreeCoins()
    {
        PopupPrefab(Engine.Prefab("UIPrefab/UIWindows/Home/WinPopup"));
        var currency = new GameObject("Currency");
        currency.SetActive(false);
        Set(currency.AddComponent<Currency>(), "CurrencyNum", currency.AddComponent<UILabel>());
        currency.SetActive(true);
        var free = new GameObject("FreeAward");
        free.AddComponent<UISprite>();
        RenAnimation ren = free.AddComponent<RenAnimation>();
        Engine.Step();
        return ren;
    }

    [Fact]
    public void FreeCoinsVideoAddsCoinsAndStartsTheCooldown()
    {
        Yodo1U3dOnlineConfig.Values["RemoveAds"] = "false";
        Yodo1U3dAdvert.VideoReady = true;
        RenAnimation ren = FreeCoins();
        ren.gameObject.SendMessage("OnClick");
        Assert.Equal(10, GameDataManager.Golds);
        Assert.Equal("You got 10 coins", GameObject.Find("WinPopup(Clone)").GetComponent<WinPopup>().DefaultTip.text);
        Assert.False(ren.GetComponent<UISprite>().enabled);
        Engine.Run(1.05f);
        Assert.Equal(58, GameDataManager.FreeAwardExpirationTime);
    }

    [Fact]
    public void FreeCoinsWithoutVideoSaysNoAd()
    {
        Yodo1U3dOnlineConfig.Values["RemoveAds"] = "false";
        RenAnimation ren = FreeCoins();
        ren.gameObject.SendMessage("OnClick");
        Assert.Equal(0, GameDataManager.Golds);
        Assert.Equal(GUIUtils.GetTermTranslation("TIP_NOAD"), GameObject.Find("WinPopup(Clone)").GetComponent<WinPopup>().DefaultTip.text);
    }

    [Fact]
    public void TimedBonusesEndWithTheirExpiry()
    {
        GameDataManager.ActiveBuffType = BuffType.RELIVE;
        GameDataManager.BuffExpirationTime = DateTime.Now.AddMinutes(1);
        Assert.True(BuffBase.IsLifeBuffActive());
        Assert.False(BuffBase.IsScoreBuffActive());
        Assert.Equal(BuffType.RELIVE, BuffBase.GetValidityBuff());
        GameDataManager.ActiveBuffType = BuffType.SCORE;
        Assert.True(BuffBase.IsScoreBuffActive());
        GameDataManager.BuffExpirationTime = DateTime.Now.AddSeconds(-1);
        Assert.False(BuffBase.IsScoreBuffActive());
        Assert.Equal(BuffType.NONE, BuffBase.GetValidityBuff());
    }
}
