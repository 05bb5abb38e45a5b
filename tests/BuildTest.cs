using System;
using Xunit;
using kairo.unity.form;
using data;
using form;
using game;

namespace tests
{
    // Build and destruct/move: state 1 of the game screen, started from the menu.
    public class BuildTest
    {
        // Opens the menu (soft label 8), picks an entry and, for build (0), a row of the build list.
        private static Play Menu(Play play, int entry, int item = -1)
        {
            play.Run("key soft2", "frames 6");
            for (int i = 0; i <= entry; i++)
            {
                play.Run(i < entry ? "key down" : "key select", "frames 1");
            }
            for (int i = 0; i <= item; i++)
            {
                play.Run(i < item ? "key down" : "key select", "frames 1");
            }
            return play;
        }

        private static Play Keys(Play play, string keys)
        {
            foreach (string key in keys.Split(' '))
            {
                play.Run("key " + key, "frames 1");
            }
            return play;
        }

        // The first build opens event 23's talk and window 69.
        private static Play CloseBuildWindows(Play play)
        {
            return play.Run("frames 6", "key select", "frames 6", "key select", "frames 6");
        }

        // Runs the main state, closing the windows that events open, until done.
        private static void RunUntil(Play play, Func<bool> done)
        {
            int i = 0;
            do
            {
                play.Run(FormManager.GetInstance().GetTopForm() is SubForm ? "key select" : "frames 1", "frames 9");
            }
            while (++i < 500 && !(done() && FormManager.GetInstance().GetTopForm() is GameForm));
            Assert.True(done());
        }

        private static Mapchip Chip(int x, int y)
        {
            return Mapchip.GetMapchip(x, y);
        }

        private static int[] A(int x, int y)
        {
            return new int[]{x, y};
        }

        [Fact]
        public void TheMenuBuildsATenantARoadAStairAndAnElevatorAndClerksBringTheirStones()
        {
            Play play = Menu(new Play(), 0, 5);
            Assert.Equal(1, play.apdat_.frmGame_.state_);
            Assert.Equal(6, TenantData.tenantBuildId);
            Assert.True(Chip(12, 0).flg_build_);
            Assert.False(Chip(11, 0).flg_build_);
            Keys(play, "left select");
            Assert.Contains("建設物があります", play.Screen());
            Keys(play, "right select");
            Assert.Contains("施設の完成には石が必要です。", play.Screen());
            CloseBuildWindows(play);
            Assert.Contains("建設工事を開始しました", play.Screen());
            Assert.Equal(2500L, play.apdat_.save_.lngs[0]);
            Assert.Equal(500, play.udat_.records_[3][4][1]);
            Keys(play, "soft2");
            Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
            Assert.Equal(0, play.apdat_.frmGame_.state_);
            Keys(Menu(play, 0, 0), "up select soft2");
            Keys(Menu(play, 0, 1), "select soft2");
            Keys(Menu(play, 0, 2), "right right down select up up select soft2");
            Assert.True(Chip(12, 1).road_);
            Assert.NotNull(Chip(12, 1).GetStair());
            Assert.Equal(3000L - 500 - 125 - 3 * 200, play.apdat_.save_.lngs[0]);
            Assert.Equal(new int[][]{A(14, 0), A(14, 2)}, play.apdat_.frmGame_.GetElevatorLine(A(14, 1)));
            Tenant bakery = Chip(12, 0).GetTenant();
            Assert.Equal(0, bakery.state_);
            Assert.Equal(2, bakery.buildStoneNum_);
            RunUntil(play, () => bakery.state_ == 1 && Chip(14, 2).GetTenant().state_ == 1);
            Assert.Equal(5, play.udat_.stoneDeliveredNum_);
            Assert.NotNull(play.udat_.FindPath(A(12, 0), A(14, 2)));
        }

        [Fact]
        public void ANewClerkRoomIsGivenToTheClerkWhoHasNoneOnceItOpens()
        {
            Play play = CloseBuildWindows(Keys(Menu(new Play(), 0, 9), "right select"));
            Tenant room = Chip(13, 0).GetTenant();
            Assert.Null(room.GetUserClerk());
            Keys(play, "soft2");
            RunUntil(play, () => room.state_ == 1);
            Assert.Equal("ネフェル", room.GetUserClerk().name_);
            Assert.Same(room, play.apdat_.clerkData_[1].GetClerkRoom());
            Assert.Contains("  27 224 従業員部屋\n 138 224 ネフェル\n", play.Run("tap 140 165", "frames 7").Screen());
        }

        [Fact]
        public void ASiteNoClerkCanReachWaitsWithoutHoldingBackTheSitesAfterIt()
        {
            Play play = CloseBuildWindows(Keys(Menu(Keys(Menu(new Play(), 0, 0), "up select soft2"), 0, 5), "select"));
            Tenant upper = Chip(12, 1).GetTenant();
            Keys(Keys(play, "down right select").Run("frames 6", "key select", "frames 6"), "soft2");
            Tenant lower = Chip(13, 0).GetTenant();
            RunUntil(play, () => lower.state_ == 1);
            Assert.Equal(0, upper.stoneIn_);
            Keys(Menu(play, 0, 1), "left up select soft2");
            Assert.NotNull(Chip(12, 1).GetStair());
            RunUntil(play, () => upper.state_ == 1);
        }

        [Fact]
        public void DestructAsksTenantOrStairRefusesTheLastEntranceAndMoveKeepsTheTenantsData()
        {
            UserData.DEBUG_TENANTBUILD_CUT = 1;
            try
            {
                Play play = CloseBuildWindows(Keys(Menu(new Play(), 0, 5), "select"));
                Keys(Keys(play, "right select").Run("frames 6", "key select", "frames 6"), "soft2");
                RunUntil(play, () => Chip(13, 0).GetTenant().state_ == 1);
                Keys(Menu(play, 0, 1), "left select soft2");
                long money = play.apdat_.save_.lngs[0];
                Keys(Menu(play, 1), "select");
                Assert.Equal(5, TenantData.tenantBuildMode);
                Assert.Equal(0, TenantData.tenantBuildId);
                string screen = play.Run("frames 6").Screen();
                Assert.Contains("どちらを撤去しますか", screen);
                Assert.Contains("  階段", screen);
                Keys(play, "soft2").Run("frames 1");
                Assert.NotNull(Chip(12, 0).GetStair());
                Keys(Keys(play, "select").Run("frames 6"), "down select").Run("frames 1");
                Assert.Null(Chip(12, 0).GetStair());
                Assert.NotNull(Chip(12, 0).GetTenant());
                Keys(play, "select");
                Assert.Null(Chip(12, 0).GetTenant());
                Assert.Equal("撤去しました", TenantData.tbmode_helpMsg);
                Keys(play, "left left select");
                Assert.Contains("最後の入口は撤去できません。", play.Run("frames 6").Screen());
                Assert.NotNull(Chip(10, 0).GetTenant());
                Assert.Equal(money, play.apdat_.save_.lngs[0]);
                Keys(play.Run("key select", "frames 6"), "soft2");
                Tenant tenant = Chip(13, 0).GetTenant();
                tenant.income_ = 77;
                Keys(Menu(play, 2), "right right right select");
                Assert.Equal(10, TenantData.tenantBuildMode);
                Keys(play, "right right select");
                Tenant moved = Chip(15, 0).GetTenant();
                Assert.Null(Chip(13, 0).GetTenant());
                Assert.Equal(6, moved.GetTenantData().id_);
                Assert.Equal(77, moved.income_);
                Assert.Equal(money - 100, play.apdat_.save_.lngs[0]);
            }
            finally
            {
                UserData.DEBUG_TENANTBUILD_CUT = 0;
            }
        }

        private static void Check(bool result, bool expected, string message)
        {
            Assert.Equal(expected, result);
            Assert.Equal(message, TenantData.tbmode_helpMsg);
        }

        [Fact]
        public void ATenantOrStairIsRefusedWithTheMessageOfTheRuleItBreaks()
        {
            Play play = new Play();
            GameForm game = play.apdat_.frmGame_;
            TenantData[] td = play.apdat_.tenantData_;
            Check(game.ChBuildTenant(A(5, 0), true, td[6], true), false, "敷地外です");
            Check(game.ChBuildTenant(A(29, 0), true, td[12], true), false, "敷地外です");
            Check(game.ChBuildTenant(A(13, 5), true, td[6], true), false, "これより上には建設できません");
            play.udat_.OnEventFlg(67108864);
            Check(game.ChBuildTenant(A(13, 5), true, td[6], true), false, "下に建設物がありません");
            Check(game.ChBuildTenant(A(13, 6), true, td[15], true), false, "これより上には建設できません");
            play.udat_.OnEventFlg(134217728);
            Check(game.ChBuildTenant(A(13, 8), true, td[15], true), false, "下に建設物がありません");
            Check(game.ChBuildTenant(A(11, 0), true, td[6], true), false, "建設物があります");
            Check(game.ChBuildTenant(A(13, 1), true, td[5], true), false, "１階にのみ建設できます");
            play.udat_.OnEventFlg(16);
            Check(game.ChBuildTenant(A(13, 3), true, td[5], true), false, "となりに建設物が必要です");
            Check(game.ChBuildTenant(A(13, 2), true, td[6], true), false, "下に建設物がありません");
            TenantData.SetHelpMsg("");
            Check(game.ChBuildTenant(A(13, 1), true, td[6], true), true, "");
            Check(game.ChBuildTenant(A(29, 0), true, td[6], true), true, "");
            TenantData.BuildStair(A(14, 0), 2, 0, true, true);
            Check(game.ChBuildTenant(A(14, 0), true, td[6], true), true, "");
            TenantData.BuildRoadFirstSelect(A(16, 1));
            TenantData.BuildRoad(A(16, 1), 0, true);
            TenantData.BuildStair(A(16, 1), 2, 0, true, true);
            Check(game.ChBuildTenant(A(15, 0), true, td[12], true), false, "階段があります");
            Check(game.ChBuildStair(A(30, 0), true, td[2]), false, "敷地外です");
            Check(game.ChBuildStair(A(13, 10), true, td[2]), false, "これより上には建設できません");
            Check(game.ChBuildStair(A(14, 0), true, td[2]), false, "階段があります");
            Check(game.ChBuildStair(A(10, 0), true, td[2]), false, "入口の上には建設できません");
            Check(game.ChBuildStair(A(13, 1), true, td[2]), false, "建設物がないと建設できません");
            TenantData.Build(A(20, 0), 12, 0, true, true);
            Check(game.ChBuildStair(A(21, 1), true, td[2]), false, "高さのある建物には建設できません");
            Assert.True(game.ChBuildStair(A(11, 0), true, td[2]));
        }

        [Fact]
        public void ElevatorsAndRoadsNeedAColumnAndSupportAndTheSecondTapStaysInItsColumn()
        {
            Play play = new Play();
            GameForm game = play.apdat_.frmGame_;
            TenantData elevator = TenantData.tenantData_elevator;
            TenantData.BuildRoadFirstSelect(A(14, 0));
            Camera.camera_address[0] = 14;
            Camera.camera_address[1] = 3;
            Assert.True(game.ChBuildElevator2(A(14, 3), true, elevator));
            Assert.False(game.ChBuildElevator2(A(15, 3), true, elevator));
            Check(game.ChBuildElevator2(A(14, 5), true, elevator), false, "これより上には建設できません");
            TenantData.BuildRoadFirstSelect(A(14, 2));
            Assert.False(game.ChBuildElevator2(A(14, 3), true, elevator));
            TenantData.BuildRoadFirstSelect(A(13, 2));
            Camera.camera_address[0] = 16;
            Camera.camera_address[1] = 2;
            Assert.False(game.ChBuildRoad2(A(16, 2), true, TenantData.tenantData_route));
            TenantData.BuildRoadFirstSelect(A(2, 1));
            Camera.camera_address[0] = 4;
            Camera.camera_address[1] = 1;
            Assert.False(game.ChBuildRoad2(A(4, 1), true, TenantData.tenantData_route));
            TenantData.BuildRoadFirstSelect(A(2, 0));
            Camera.camera_address[1] = 0;
            Assert.True(game.ChBuildRoad2(A(4, 0), true, TenantData.tenantData_route));
            Check(game.ChBuildRoad1(A(13, 2), true, TenantData.tenantData_route), false, "下に建設物がありません");
            Assert.False(game.ChBuildElevator1(A(11, 0), true, elevator));
        }

        [Fact]
        public void ShortMoneyFiresEvent11AndBuildsNothingAndTheHelpMessageReturnsToTheModes()
        {
            Play play = new Play();
            play.apdat_.save_.lngs[0] = 499;
            Keys(Menu(play, 0, 5), "select");
            Assert.Contains("お金が足りません。", play.Run("frames 6").Screen());
            Assert.Null(Chip(12, 0).GetTenant());
            Keys(play, "select soft2");
            Keys(Menu(play, 0, 2), "select up up select");
            Assert.Equal(4, TenantData.tenantBuildMode);
            Assert.Null(Chip(12, 1).GetTenant());
            Assert.Equal(499L, play.apdat_.save_.lngs[0]);
            Keys(play.Run("frames 6", "key select", "frames 1"), "soft2 soft2");
            Keys(Menu(play, 0, 5), "down down left select");
            Assert.Contains("建設物があります", play.Screen());
            play.Run("frames 60");
            Assert.Equal("どこに建てますか", TenantData.tbmode_helpMsg);
        }

        [Fact]
        public void ASiteOpensWithStonesFromAStoneShopWhenTheTruckIsEmptyOrAtOnceWithTheCut()
        {
            Play play = new Play();
            play.udat_.truckStoneNum_ = 0;
            Tenant shop = TenantData.Build(A(15, 0), 8, 0, false, true);
            shop.stone_stockNum_ = 3;
            Keys(CloseBuildWindows(Keys(Menu(play, 0, 5), "select")), "soft2");
            Tenant bakery = Chip(12, 0).GetTenant();
            Assert.Equal(0, bakery.state_);
            RunUntil(play, () => bakery.state_ == 1);
            Assert.Equal(1, shop.stone_stockNum_);
            Assert.Equal(0, play.udat_.truckStoneNum_);
            UserData.DEBUG_TENANTBUILD_CUT = 1;
            try
            {
                Keys(Keys(Menu(play, 0, 5), "right select").Run("frames 6", "key select", "frames 6"), "soft2");
                RunUntil(play, () => Chip(13, 0).GetTenant().state_ == 1);
                Assert.Equal(0, Chip(13, 0).GetTenant().stoneIn_);
            }
            finally
            {
                UserData.DEBUG_TENANTBUILD_CUT = 0;
            }
        }

        [Fact]
        public void TheBuildListSetsTheModesInversionVehiclesAndLimitedTenantsLeaveWhenNoneIsLeft()
        {
            Play play = new Play();
            int[][] rows = new int[][]{new int[]{0, 1, 0}, new int[]{2, 3, 3}, new int[]{3, 13, 4}};
            foreach (int[] row in rows)
            {
                Menu(play, 0, row[0]);
                Assert.Equal(row[1], TenantData.tenantBuildMode);
                Assert.Equal(row[2], TenantData.tenantBuildId);
                Keys(play, "soft2");
            }
            Assert.Contains("反転", Menu(play, 0, 5).Screen());
            Keys(CloseBuildWindows(Keys(play, "soft1 select")), "soft2");
            Assert.Equal(1, Chip(12, 0).GetTenant().inversion_);
            RunUntil(play, () => true);
            Keys(Keys(Menu(play, 0, 10), "right select").Run("frames 6", "key select", "frames 6"), "soft2");
            int stones = play.udat_.truckStoneNum_;
            VehicleManager.GetInstance().Start_vehicle();
            Assert.Equal(stones + 20 + 10, play.udat_.truckStoneNum_);
            RunUntil(play, () => true);
            Keys(Menu(play, 0, 14), "right select").Run("frames 6", "key select", "frames 6");
            Assert.Equal(0, play.apdat_.tenantData_[15].GetSetNum());
            Assert.Equal(0, play.apdat_.frmGame_.state_);
        }

        [Fact]
        public void DestructAndMoveRefuseSitesClerkRoomsFixedTenantsAndRoadsThatHoldOthers()
        {
            Play play = new Play();
            GameForm game = play.apdat_.frmGame_;
            TenantData.Build(A(13, 0), 6, 0, true, true);
            TenantData.ChangeTBMode(5);
            Check(game.ChDestruct(A(13, 0), true), false, "工事中の施設は撤去できません");
            Assert.False(game.ChDestruct(A(11, 0), true));
            Assert.False(game.ChDestruct(A(13, 1), true));
            TenantData.ChangeTBMode(9);
            Check(game.ChDestruct(A(13, 0), true), false, "工事中の施設は移動できません");
            Check(game.ChDestruct(A(10, 0), true), false, "その施設は移動できません");
            TenantData.BuildRoadFirstSelect(A(20, 1));
            TenantData.BuildRoad(A(20, 1), 0, true);
            TenantData.ChangeTBMode(5);
            Assert.False(game.ChDestruct(A(20, 0), true));
            Assert.True(game.ChDestruct(A(22, 0), true));
            Assert.Equal(2, TenantData.tenantDestructId);
            Assert.NotNull(play.udat_.FindPath(A(13, 0), A(31, 0)));
            game.ProcBuildCommand(A(22, 0));
            Assert.False(Chip(22, 0).isExistObj_);
            Assert.Null(play.udat_.FindPath(A(13, 0), A(31, 0)));
        }

        [Fact]
        public void APowerSpotIsBornWhenItsPairOpensAndEndsWhenOneIsDestructed()
        {
            UserData.DEBUG_TENANTBUILD_CUT = 1;
            try
            {
                Play play = new Play();
                TenantData.Build(A(13, 0), 6, 0, true, true);
                TenantData.Build(A(14, 0), 7, 0, true, true);
                RunUntil(play, () => Chip(14, 0).GetTenant().state_ == 1);
                Assert.True(play.apdat_.powerSpotData_[0].active_);
                TenantData.ChangeTBMode(5);
                Assert.True(play.apdat_.frmGame_.ChDestruct(A(14, 0), true));
                play.apdat_.frmGame_.ProcBuildCommand(A(14, 0));
                Assert.False(play.apdat_.powerSpotData_[0].active_);
            }
            finally
            {
                UserData.DEBUG_TENANTBUILD_CUT = 0;
            }
        }
    }
}
