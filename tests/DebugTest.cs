using System;
using System.Linq;
using Xunit;
using kairo.unity.form;
using data;
using form;
using game;
using main;

namespace tests
{
    // The debug menu: debug key 1 on the game screen of the debug build opens it.
    public class DebugTest : IDisposable
    {
        // A debug game past the first talks (events 4 and 5), then the keys, one a frame.
        private static Play Debug(string keys, bool debug = true)
        {
            Play play = new Play(debug);
            play.apdat_.save_.ints[AppData.EVENT_FLAG_SLOT] |= 1 << 4 | 1 << 5;
            return Press(play, keys);
        }

        private static Play Press(Play play, string keys)
        {
            foreach (string key in keys.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                play.Run("key " + key, "frames 1");
            }
            return play;
        }

        private static string Times(int n, string keys)
        {
            return string.Concat(Enumerable.Repeat(keys + " ", n));
        }

        private static string Window(Play play)
        {
            return play.Run("frames 6").Screen();
        }

        private static FormBase Top()
        {
            return FormManager.GetInstance().GetTopForm();
        }

        public void Dispose()
        {
            UserData.DEBUG_DISP_CAMERAADDRESS = UserData.DEBUG_REQUEST_OK = UserData.DEBUG_NOT_STAMP = UserData.DEBUG_CALNEED_MAX = 0;
            UserData.DEBUG_CHECK_LOAD = UserData.DEBUG_TRADEFINISH = UserData.DEBUG_EFCS_WAIT_TENANT_ADD = UserData.DEBUG_RANKUP_OK = UserData.DEBUG_CRAFTCREATE_CUT = 0;
            UserData.HUMAN_APPEAR = 1;
            GameForm.SHOW_DEBUGDRAW2 = GameForm.SHOW_DEBUGDRAW = GameForm.SHOW_FPS = GameForm.SHOW_MEMORY = 0;
            GameForm.SHOW_PROCTIME = GameForm.SHOW_PDTIME = GameForm.SHOW_DRAWNUM = 0;
            Array.Copy(new int[]{10, 30, 5}, ClerkData.WORK_RATE, 3);
            Tenant.TP_USERATE_MAX = 100;
            DebugForm.ch_vehicleId = DebugForm.ch_fullMoonMode = DebugForm.ch_coach = DebugForm.ch_ufoPattern = 0;
            DebugForm.ch_csIndex = DebugForm.chpd_year = DebugForm.ch_fps = DebugForm.debug_clerk_changePolicy = 0;
        }

        [Fact]
        public void DebugKeyOneOpensTheMenuWhoseKeysCycleModesPagesAndRowsAndCancelClosesIt()
        {
            Play play = Debug("debug");
            Assert.IsType<DebugForm>(Top());
            Assert.Contains("   5  10 ○\n  20  10 << 次のページへ0 >> \n", play.Screen());
            Assert.Contains("   5  24 ○\n  20  24 表示_カメラアドレス\n", Press(play, "down").Screen());
            Assert.Contains("BGM_テスト", Press(play, "up right").Screen());
            Assert.Contains("dp_ｺﾝﾃｽﾄ", Press(play, "left left").Screen());
            Assert.Contains("お金(決定+)", Press(play, "debug").Screen());
            Assert.Contains("ハンマーID(決定)", Press(play, "right").Screen());
            Assert.Contains("w_喜び", Press(play, "debug").Screen());
            Assert.Contains("表示_カメラアドレス", Press(play, "debug").Screen());
            Assert.Contains("メニュー", Press(play, "soft2").Screen());
            Assert.IsType<GameForm>(Top());
        }

        [Fact]
        public void OnlyTheDebugBuildOpensTheMenuAndRunsTwoTwentyOrTenUpdatesAFrameOnKeys16And32And64()
        {
            Play release = Debug("debug", false);
            Assert.IsType<GameForm>(Top());
            int time = release.apdat_.save_.ints[4];
            Assert.Equal(AppData.FRAME_TIME1, Press(release, "32").apdat_.save_.ints[4] - time);
            Play play = Debug("");
            foreach (int[] key in new int[][]{new int[]{16, 2}, new int[]{32, 20}, new int[]{64, 10}})
            {
                time = play.apdat_.save_.ints[4];
                Press(play, key[0].ToString());
                Assert.Equal(key[1] * AppData.FRAME_TIME1, play.apdat_.save_.ints[4] - time);
            }
        }

        [Fact]
        public void TheAllTenantsOpenItemPutsEveryTenantAndThreeCapstonesOfEachSizeInTheBuildMenu()
        {
            Play play = Debug("debug up up up up select soft2");
            Assert.Contains("4,000", play.Screen());
            Press(play.Run("key soft2", "frames 6"), "select");
            Assert.Contains("キャップストーン 幅4 x3", play.Screen());
            Assert.All(play.apdat_.tenantData_, t => Assert.Equal(2, t.state_));
        }

        [Fact]
        public void TheMoneyAndRankItemsShowOnTheTopBarAndInThePyramidInfoWindow()
        {
            Play play = Debug("debug debug down down down down select " + Times(6, "down") + "right right soft2");
            Assert.Contains("1,003,000", play.Screen());
            Assert.Contains("小ピラミッド", Window(play.Run("key soft1")));
        }

        [Fact]
        public void TheRankUpSwitchRaisesTheRankOnceWhenThePyramidWindowOpensNotEachTimeItIsDrawn()
        {
            Play play = Debug("debug debug up up select soft2");
            Assert.Equal(1, UserData.DEBUG_RANKUP_OK);
            Assert.Contains("石塚", Window(play.Run("key soft1", "frames 30")));
            Assert.Equal(1, play.udat_.pyramidRank_);
        }

        [Fact]
        public void AWindowItemOpensItsWindowOverTheMenuOrInItsPlaceOverTheGame()
        {
            Play play = Debug("debug debug debug " + Times(6, "up") + "right select");
            Assert.Contains("  16  44 らくだを手に入れた\n", Window(play));
            Press(play, "select");
            Assert.IsType<DebugForm>(Top());
            Assert.Contains("  16  44 月食\n", Window(Press(play, "down down down right select")));
            Press(play, "select");
            Assert.IsType<GameForm>(Top());
        }

        [Fact]
        public void TheDebugSwitchesAreReadWhereTheirNamesSay()
        {
            Play play = Debug("debug down select up up up right soft2");
            Assert.Contains("   5  40 12\n   5  55 0\n", play.Screen());
            UserData udat = play.udat_;
            udat.stampRequestList_.AddElement(Request.CreateStampRequest(play.apdat_.stampRequestData_[0]));
            UserData.DEBUG_REQUEST_OK = UserData.DEBUG_NOT_STAMP = UserData.DEBUG_CALNEED_MAX = 1;
            Request.SetRequestBusinessAct(0, 6);
            udat.AddStampParam(2, 1, null);
            udat.Update_calNeedData();
            Assert.Equal(new int[]{0, 1, 0}, new int[]{udat.stampRequestList_.Size(), udat.stamp_endCardNum_, udat.stamp_data_[2]});
            Assert.Equal(TenantData.TB_VALUEMAX, udat.tbNeedData_);
            int humans = udat.humans_.Size();
            UserData.DEBUG_CHECK_LOAD = 1;
            play.Run("frames 3");
            UserData.HUMAN_APPEAR = 0;
            Assert.Equal(humans + 3, play.Run("frames 3").udat_.humans_.Size());
            udat.tradeData_[0] = 1;
            UserData.DEBUG_TRADEFINISH = 1;
            play.Run("frames 1");
            Assert.Equal(2, udat.tradeData_[0]);
            udat.AddSpPyramidParam(0, UserData.RANK_POWER[1]);
            udat.SetPyramidCharmAndPPower();
            Assert.Equal(1, udat.pyramidRank_);
            UserData.DEBUG_RANKUP_OK = 1;
            udat.SetPyramidCharmAndPPower();
            Assert.Equal(2, udat.pyramidRank_);
            ClerkData clerk = play.apdat_.clerkData_[0];
            int windows = udat.rbWindowList.Size();
            clerk.Update_business();
            Assert.Equal(windows, udat.rbWindowList.Size());
            UserData.DEBUG_CRAFTCREATE_CUT = 1;
            clerk.Update_business();
            int[] window = (int[])udat.rbWindowList.ElementAt(windows);
            Assert.Equal(new int[]{1, 1}, new int[]{window[1], play.apdat_.itemData_[window[4]].num_});
        }

        [Fact]
        public void TheBonusEffectOverATenantWaitsTheTenantWaitThenPlaysOnce()
        {
            Play play = Debug("debug " + Times(6, "left") + "down down " + Times(5, "right") + "soft2");
            Tenant.SetCapStoneBonus(true, new int[]{11, 0, 0, 0});
            Assert.DoesNotContain("  60 140 ・\n", play.Run("frames 4").Screen());
            Assert.Contains("  60 140 ・\n", play.Run("frames 1").Screen());
            Assert.Contains("  60 136 ＊\n", play.Run("frames 8").Screen());
            Assert.DoesNotContain("  60 132 ☆\n", play.Run("frames 16").Screen());
        }

        [Fact]
        public void TheWindowsShowWhatTheyAreHandedAndDestructingNoCapstoneDoesNothing()
        {
            Play play = Debug("debug debug debug left " + Times(6, "down") + "right select");
            Assert.Contains("従業員トレーニング 接客", Window(play));
            Assert.Contains("隕石", Window(Press(play, "select debug debug debug left " + Times(7, "down") + "select")));
            string trade = Window(Press(play, "select debug debug debug right right down down down select"));
            Assert.Contains("ヌビア  ネフェル", trade);
            Assert.Contains("金の腕輪  100", trade);
            Assert.Contains("香油  80", trade);
            Assert.Contains("キャップストーンを撤去しますか", Window(Press(play, "select debug debug debug right right down select")));
            Press(play, "select");
            Assert.IsType<GameForm>(Top());
            Assert.Equal(1, play.udat_.capstoneHaveNum_[0]);
        }

        [Fact]
        public void TheSoundPagePlaysTheChosenBgmAndSeAndASeVolumeOfZeroMutesIt()
        {
            Play play = Debug("debug right down down right select down select down down left left left up up select");
            Assert.EndsWith("♪ bgm_title\n♪ se_decide\n♪ se_sale\n♪ se_sale\n", play.out_.ToString());
            Assert.Equal(0, play.apdat_.sysSave_.ints[FormCommon.SSINT_SE_VOLUME]);
        }

        [Fact]
        public void AYearChangeInTheDebugBuildRecordsThePlayDataThatTheYearPagesShow()
        {
            Play play = Debug("debug down down down down down select debug down down left left left left down left " + Times(7, "down") + "right right right soft2");
            while (play.udat_.dList_.Size() == 0)
            {
                Press(play, Top() is SubForm ? "select" : "32");
            }
            while (Top() is SubForm)
            {
                Window(Press(play, "select"));
            }
            string page = Press(play, "debug left left").Screen();
            Assert.Contains("dp_店員数\n 120  94 　　2\n", page);
            Assert.Contains("dp_施設数\n 120 108 　　2\n", page);
            Assert.Contains("dp_建築 topLv\n 120 164 　　100\n", page);
            Assert.Contains("dp_ﾗﾝｸ\n 120  52 　　中ピラミッド\n", Press(play, "right").Screen());
        }

        [Fact]
        public void TheUseRateMaxCapsEveryShopsWeightAndTheWorkRatesWeighTheClerksWork()
        {
            Play play = Debug("debug " + Times(6, "down") + "right right select " + Times(6, "up") + "left left left down " + Times(9, "left"));
            Assert.Contains("30  (33%)", play.Screen());
            Press(play, "up left down down down down " + Times(10, "left") + "down down " + Times(5, "left"));
            Assert.Contains("workR_選択中の方針\n 120  80 　　30　　　100%\n", play.Screen());
            foreach (ClerkData clerk in play.apdat_.clerkData_)
            {
                clerk.ChooseWork();
                Assert.Equal(2, clerk.work_);
            }
        }

        [Fact]
        public void TheGameParamItemsOpenTheRequestsAndCountriesAndFillTheItems()
        {
            Play play = Debug("debug debug up up up select down down down right " + Times(5, "down") + "select down down select down select " + Times(5, "down") + "select");
            Assert.Equal(3, play.udat_.stampRequestList_.Size());
            Assert.All(play.apdat_.countryData_, c => Assert.Equal(new int[]{1, CountryData.VALUE_MAX}, new int[]{c.state_, c.countryValue_}));
            Assert.All(play.apdat_.itemData_, item => Assert.Equal(10, item.num_));
        }

        [Fact]
        public void TheCharaEffectCapstoneAndBalloonPagesDrawWhatTheyAreSetTo()
        {
            Play play = Debug("debug right right down right down right down right down right down right right down down " + Times(14, "right"));
            string page = play.Screen();
            Assert.Contains(" 108 162 商人 →\n 108 176 歩く2\n", page);
            Assert.Contains(" 120 150 いらっしゃいませ\n", page);
            Assert.Contains(" 100 126 ＊\n 140 126 ＊\n", Press(play, Times(7, "up") + "right down down right up right").Screen());
            play.udat_.RegistCapStone(new int[]{14, 0}, 1, 2);
            Assert.Contains(" 120  38 　　14\n", Press(play, "up right").Screen());
            Assert.Contains(" 120  80 　　2\n", play.Screen());
        }

        [Fact]
        public void TheLoadCheckOpensTheGameElementsFillsTheMapAndGivesEveryClerkARoom()
        {
            Play play = Debug("debug up up up select");
            UserData udat = play.udat_;
            Assert.Equal(new long[]{100000, 1000, 10, 10}, new long[]{play.apdat_.save_.lngs[0], udat.heartPoint_, udat.capstoneHaveNum_[2], play.apdat_.itemData_[3].num_});
            Assert.Equal(-1, udat.eventFlg_);
            Assert.All(play.apdat_.clerkData_, clerk => Assert.True(clerk.state_ != 2 || clerk.GetClerkRoom() != null));
            for (int y = 0; y < Map.HEIGHT; y++)
            {
                Assert.All(Enumerable.Range(6, 20), x => Assert.NotNull(Mapchip.GetMapchip(x, y).GetTenant()));
                Assert.True(y == 0 || Mapchip.GetMapchip(11, y).GetStair() != null);
            }
        }

        [Fact]
        public void TheTitleItemChangesToTheTitleAndTheEndingDateStillMeetsTheLiteCheck()
        {
            Play play = Debug("debug " + Times(5, "up") + "select");
            Assert.IsType<TitleForm>(Top());
            Press(play, "select debug up select");
            Assert.Contains("  50   6 16\n  83   6 3\n 107   6 4\n", play.Screen());
            while (!(Top() is SubForm))
            {
                Press(play, "32");
            }
            Assert.Contains("Lite版は終了", play.Screen());
        }
    }
}
