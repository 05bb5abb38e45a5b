using System;
using System.IO;
using Xunit;
using kairo.unity.form;
using kairo.unity.ui;
using form;
using game;
using main;

namespace tests
{
    public class TimeTest
    {
        private const string CLOSE = "frames 6\nkey select\nframes 1";

        // A new game past event 4 (week>=1: its talk, then its delayed talk), set to the given date.
        private static Play At(int year, int month, int week, int time, bool debug = false)
        {
            Play play = new Play(debug);
            play.apdat_.save_.ints[3] = 1;
            Close(play.Run("frames 1"));
            Close(play.Run("frames 90"));
            int[] date = play.apdat_.save_.ints;
            date[1] = year;
            date[2] = month;
            date[3] = week;
            date[4] = time;
            return play;
        }

        private static Play Close(Play play)
        {
            return play.Run(CLOSE.Split('\n'));
        }

        private static Image.Item Text(Play play, string text)
        {
            return play.app_.GetScreen().items_.Find(item => item.text_ == text);
        }

        [Fact]
        public void ANewMonthShowsLastMonthsProfitBringsTheTrucksStonesAndPlaysItsMusic()
        {
            Play play = At(0, 3, 3, 10800 - 60);
            play.apdat_.AddMoney(500, UserData.RECORD_SALES);
            play.Run("frames 2");
            string screen = play.Screen();
            Assert.Contains("  83   6 5\n", screen);
            Assert.Contains(" 107   6 1\n", screen);
            Assert.Contains(" 102 204 +500币\n", screen);
            Assert.Contains("3,480", screen);
            Assert.Equal(40, play.udat_.truckStoneNum_);
            Assert.Equal(2, play.out_.ToString().Split("♪ bgm_main").Length - 1);
            play.Run("frames 89");
            Assert.NotNull(Text(play, "+500币"));
            play.Run("frames 1");
            Assert.Null(Text(play, "+500币"));
        }

        [Fact]
        public void AnEventFiresOnceAndItsDelayedPartResumesAtItsLine()
        {
            Play play = new Play();
            play.apdat_.save_.ints[3] = 1;
            play.Run("frames 1");
            Assert.Contains("  16 154 ピラミッド建設をはじめましょう！\n  16 168 メニューから施設を建てられます。\n", play.Screen());
            Close(play).Run("frames 85");
            Assert.DoesNotContain("  16 154 ", play.Screen());
            Assert.True(play.apdat_.CheckAlreadyEvent(4));
            play.Run("frames 5");
            Assert.Contains("  16 154 従業員が石を運ぶと、施設が完成しま\n  16 168 すよ。\n", play.Screen());
            Close(play).Run("frames 100");
            Assert.DoesNotContain("  16 154 ", play.Screen());
        }

        [Fact]
        public void TheLiteEndShowsItsTalksInOrderThenOpensTheFullVersionsMarketPage()
        {
            Play play = At(1, 2, 3, 10800 - 30).Run("frames 1");
            string[] talks = {"ここでLite版は終了となります", "なお製品版では", "このあと正式版のサイトに", "それではまた会いましょう。"};
            foreach (string talk in talks)
            {
                Assert.Contains(talk, play.Screen());
                Assert.DoesNotContain("browser", play.out_.ToString());
                Close(play);
            }
            play.Run("frames 1");
            Assert.Null(FormManager.GetInstance().GetTopForm());
            Assert.EndsWith("browser: market://details?id=jp.kairo.pyramid\n", play.out_.ToString());
        }

        [Fact]
        public void EverySecondWeekOfPlayTheGameIsSavedToGameSaveDir()
        {
            string old = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
            string dir = Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
            try
            {
                Play play = At(0, 3, 1, 10800 - 30).Run("frames 1");
                string file = Path.Combine(dir, "pyramid.sav");
                Assert.False(File.Exists(file));
                play.apdat_.save_.ints[4] = 10800 - 30;
                play.Run("frames 1");
                string[] lines = File.ReadAllLines(file);
                Assert.StartsWith("save.ints\t0\t0\t3\t3\t", lines[0]);
                Assert.Equal("save.strs\tピラミッド建設団\tファラオ\t\t", lines[2]);
                Assert.StartsWith("sys.ints\t", lines[3]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SAVE_DIR", old);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ALossShowsRedAndANewYearResetsTheRecordsAndKeepsTheDebugYearData()
        {
            Play play = At(0, 11, 3, 10800 - 30, true);
            play.apdat_.SubMoney(100, UserData.RECORD_SALARY);
            Tenant room = (Tenant)play.udat_.tenantList_.ElementAt(1);
            room.AddIncome(50);
            play.Run("frames 1");
            Assert.Equal(Graphics.GetColorOfRGB(255, 0, 0), Text(play, "-100币").color_);
            Assert.Contains("  50   6 2\n  83   6 1\n", play.Screen());
            Assert.Equal(0, play.udat_.records_[11][1][1]);
            Assert.Equal(0, room.GetRecordIncome());
            Assert.Equal(1, play.udat_.dList_.Size());
            kairo.common.cfg.Config.DEBUG_CMD = false;
        }

        [Fact]
        public void AtWeekTwoNoStonesFires41AndARoomlessClerkWarnsEveryThirdWeekTwo()
        {
            Play play = At(0, 5, 1, 10800 - 30);
            play.udat_.truckStoneNum_ = 0;
            play.udat_.chClerkRoomMonth_ = 1;
            play.udat_.businessClerkPupTimeWeek_[0] = 2;
            play.Run("frames 1");
            Assert.Contains("  16 154 ファラオ様、石がなくなりました。\n", play.Screen());
            Assert.Contains("  16 154 ネフェル：\n  16 168 ファラオ様、", Close(play).Screen());
            Assert.Contains("  16 154 ファラオ様、従業員部屋を建ててあげ\n", Close(play).Screen());
            Assert.Contains("従業員部屋が足りません", Close(play).Run("frames 1").Screen());
            Assert.Equal(new long[]{3, 2980, 1}, new long[]{play.udat_.chClerkRoomMonth_, play.apdat_.save_.lngs[0], play.udat_.businessClerkPupTimeWeek_[0]});
            play.apdat_.save_.ints[4] = 10800 - 30;
            Assert.Equal(1, play.Run("frames 1").udat_.stampRequestList_.Size());
            int[] date = play.apdat_.save_.ints;
            date[2] = 7;
            date[3] = 1;
            date[4] = 10800 - 30;
            play.Run("frames 1");
            Assert.DoesNotContain("  16 154 ", play.Screen());
            Assert.Equal(2, play.udat_.chClerkRoomMonth_);
            date[3] = 3;
            date[4] = 10800 - 30;
            Assert.Equal(0, play.Run("frames 1").udat_.stampRequestList_.Size());
        }

        [Fact]
        public void ASnakeShopBringsTheSnakeSeasonAtWeekTwoOfFebruaryAndMarch()
        {
            Play play = At(1, 0, 3, 10800 - 30);
            data.TenantData.Build(new int[]{14, 0}, 19, 0, false, true);
            play.udat_.chClerkRoomMonth_ = 9;
            int[] date = play.apdat_.save_.ints;
            play.Run("frames 1");
            date[3] = 1;
            date[4] = 10800 - 30;
            Assert.Contains("ヘビの季節がやってきました", play.Run("frames 90").Screen());
            string[] talks = {"ヘビ屋が話題になっています。", "ヘビ祭りが開かれます！", "今年もヘビの季節です。", "ヘビ祭りが開かれます！"};
            for (int i = 0; i < 4; i++)
            {
                if (i % 2 == 0)
                {
                    date[2] = 2;
                    date[3] = 1;
                    date[4] = 10800 - 30;
                    play.Run("frames 1");
                }
                Assert.Contains("  16 154 " + talks[i], play.Screen());
                Close(play);
            }
        }

        [Fact]
        public void MonthNineHasTheFullMoonAndTheSkyFollowsTheMonthsCount()
        {
            Play play = At(0, 8, 3, 10800 - 30).Run("frames 1");
            Assert.EndsWith("♪ bgm_fullmoon\n", play.out_.ToString());
            play.udat_.monthCnt_ = Map.SKYIMG_CNT[0] - 1;
            Assert.Contains(" 200  28 夕日\n", play.Run("frames 2").Screen());
            play.udat_.monthCnt_ = Map.SKYIMG_CNT[1] - 1;
            Assert.Contains("  16  44 満月\n", play.Run("frames 1").Screen());
            Assert.Contains(" 200  28 ☾\n", Close(play).Run("frames 1").Screen());
            GameForm game = play.apdat_.frmGame_;
            Assert.Equal(new int[]{1, 6, 2, 3}, new int[]{game.IsFullMoon() ? 1 : 0, game.GetMonthIndex(), game.GetSeason(9), game.GetSeason(1)});
        }

        [Fact]
        public void NewCountriesCustomersAndClerksAppearAtTheirPointsOfTheMonthAndATradeComesHome()
        {
            Play play = At(1, 0, 0, 0);
            play.udat_.monthCnt_ = AppData.DAY_SECOND1 * 20 * 78 / 100 - 1;
            play.udat_.tradeData_ = new int[]{1, 10800 * 2 - 30, 0, 0, 0, 0, 0, 0, 0};
            Assert.Contains("  16  60 ヒッタイト\n", play.Run("frames 1").Screen());
            Assert.Contains("貿易から帰還", Close(play).Screen());
            Assert.Contains("  16  60 学者", play.Run("frames 43").Screen());
            Assert.Contains("  16  60 アメン", Close(play).Run("frames 43").Screen());
            Human clerk = (Human)Close(play).udat_.humans_.ElementAt(0);
            play.udat_.monthCnt_ = UserData.CLERK_TIME_STOP_GREETING - 1;
            play.udat_.truckStoneNum_ = 0;
            clerk.haveStone_ = 3;
            clerk.flag_ |= Human.FLAG_STOP_STONE;
            Assert.Equal(3, play.Run("frames 1").udat_.truckStoneNum_);
        }

        [Fact]
        public void AClerkHiredWhileAClerkRoomStandsEmptyIsGivenIt()
        {
            Play play = At(1, 0, 0, 0);
            data.TenantData.Build(new int[]{13, 0}, 10, 0, false, true);
            Tenant room = data.TenantData.Build(new int[]{14, 0}, 10, 0, false, true);
            Assert.Null(room.GetUserClerk());
            Close(play.Run("frames 1")).udat_.monthCnt_ = AppData.DAY_SECOND1 * 20 * 84 / 100 - 1;
            Assert.Contains("  16  60 アメン", play.Run("frames 1").Screen());
            Assert.Contains("  27 224 従業員部屋\n 138 224 アメン\n", Close(play).Run("tap 180 165", "frames 7").Screen());
        }

        [Fact]
        public void MoneyBelowZeroAndLowHeartFireTheirEventsOnceInReadingOrder()
        {
            Play play = new Play();
            play.apdat_.save_.lngs[0] = -1;
            play.udat_.heartPoint_ = 4;
            Assert.Contains("  16 154 お金がマイナスになってしまいまし", play.Run("frames 1").Screen());
            Assert.Contains("  16 154 ハートが残りわずかです。\n", Close(play).Screen());
            Assert.DoesNotContain("  16 154 ", Close(play).Run("frames 20").Screen());
            Assert.True(play.apdat_.CheckAlreadyEvent(147) && play.apdat_.CheckAlreadyEvent(148));
            Assert.Equal(Graphics.GetColorOfRGB(255, 0, 0), Text(play, "-1").color_);
        }

        [Fact]
        public void EventsReadTheirTermsAndArgumentsAndUnknownOnesOpenNothing()
        {
            AppData apdat = new Play().apdat_;
            Assert.False(apdat.CheckTermScript(null));
            Assert.True(apdat.CheckTermScript("money==3000&week>=0"));
            Assert.False(apdat.CheckTermScript("money==3000&tenants>=4"));
            Assert.Null(apdat.ExecEvent(999, "x", null));
            Assert.False(apdat.CheckAlreadyEvent(999) || apdat.CheckAlreadyEvent(30));
            Assert.Same(apdat.ExecEvent(30, "7", null), FormManager.GetInstance().GetTopForm());
            Assert.True(apdat.CheckAlreadyEvent(30));
        }

        [Fact]
        public void TheScriptQueueRunsOneCommandACallSkippingScenes()
        {
            Play play = new Play();
            GameForm game = play.apdat_.frmGame_;
            game.AddCommandScene(1);
            game.AddCommandWait(3);
            game.AddCommandSpecial(new int[]{5});
            game.AddCommandEvent(317);
            game.Script();
            Assert.Equal(SubForm.TYPE_WAIT, ((SubForm)FormManager.GetInstance().GetTopForm()).formType_);
            play.Run("frames 3");
            game.Script();
            Assert.Same(game, FormManager.GetInstance().GetTopForm());
            Assert.Equal(new int[]{0, 317}, game.GetFirstScript());
            game.Script();
            Assert.Contains("  16 154 ピラミッド建設団は10周年を", play.Run("frames 1").Screen());
            Assert.Null(game.GetFirstScript());
        }
    }
}
