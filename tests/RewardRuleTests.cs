/*
 * Claims all six star chests of stage 0 in-process, once in normal and once in hard mode, and
 * returns the clovers paid in each.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class RewardRuleTests
{
    private static int ClaimAllChests(bool hard)
    {
        MainFixture.Load();
        ChallengeChoose.StageN = 0;
        ButtonCtrl.bo_hard = hard;
        // 72 stars in both modes and no chests claimed, so every chest is due.
        DateCtrl.StarNum[0] = 72;
        DateCtrl.HStarNum[0] = 72;
        DateCtrl.StarRewaed[0] = 0;
        DateCtrl.HStarRewaed[0] = 0;
        GameObject chest = null;
        Engine.Build(() => {
            chest = new GameObject("Reward");
            chest.AddComponent<tk2dSprite>();
            SceneKit.Box(chest, 1f, 1f, false);
            SceneKit.Anim(chest, false, "Reward_shake", 1f);
            // The chest is built inside Engine.Build with a box, the shake animation and a StarNum
            // text for RewardCtrl.
            chest.AddComponent<RewardCtrl>().StarNum = SceneKit.Text("StarNum", chest.transform, "");
        });
        int before = DateCtrl.Clover;
        for (int i = 0; i < 6; i++) {
            Assert.True(chest.activeSelf);
            // The chest stays active through each claim until the sixth claim hides it.
            chest.SendMessage("GetReward");
        }
        Assert.False(chest.activeSelf);
        // bo_hard is reset because statics persist into later tests.
        ButtonCtrl.bo_hard = false;
        return DateCtrl.Clover - before;
    }

    [Fact]
    public void SixChestsPayMoreInHardMode()
    {
        // Normal mode pays 2, 4, 4, 6, 6 and 8, for 30 in all. Hard mode pays two more per chest,
        // for 42.
        Assert.Equal(2 + 4 + 4 + 6 + 6 + 8, ClaimAllChests(false));
        Assert.Equal(4 + 6 + 6 + 8 + 8 + 10, ClaimAllChests(true));
    }
}
