using System;
using Xunit;
using data;
using form;
using game;
using main;

namespace tests
{
    public class BusinessTest
    {
        // A new game with the week-1 hint (4) and the tenant-count talk (5) already seen.
        private static Play New()
        {
            Play play = new Play();
            play.apdat_.save_.ints[AppData.EVENT_FLAG_SLOT] |= 1 << 4 | 1 << 5;
            return play;
        }

        private static Tenant Shop(int id, int x, int y = 0, bool site = false)
        {
            return TenantData.Build(new int[]{x, y}, id, 0, site, true);
        }

        [Fact]
        public void SaleFromTheMenuMarksTheShopCountsAndRunsOutInTime()
        {
            Play play = New();
            Tenant bread = Shop(6, 14);
            Request forBread = Request.CreateStampRequest(play.apdat_.stampRequestData_[1]);
            Request forFruit = Request.CreateStampRequest(play.apdat_.stampRequestData_[2]);
            play.udat_.stampRequestList_.AddElement(forBread);
            play.udat_.stampRequestList_.AddElement(forFruit);
            play.Run("key soft2", "frames 6", "key up", "frames 1", "key up", "frames 1", "key select", "frames 1");
            Assert.Equal(6, play.apdat_.frmGame_.state_);
            play.Run("key right", "frames 1", "key right", "frames 1", "key select", "frames 1");
            Assert.Equal(new int[]{1, 0, 1}, new int[]{bread.saleState_, bread.saleCnt_, bread.saleNum_});
            Assert.Equal(1, play.udat_.stamp_data_[2]);
            Assert.Equal(1, forBread.stampNum_);
            Assert.Equal(0, forFruit.stampNum_);
            Assert.Contains("セールを始めました！", play.Screen());
            Assert.Contains("♪ se_sale", play.out_.ToString());
            play.Run("frames 6", "key select", "frames 6", "key select", "frames 1");
            Assert.Contains("SALE!", play.Screen());
            Assert.Contains(" SALE\n", play.Screen());
            Assert.Equal(1, bread.saleNum_);
            play.Run("key soft2", "frames 1", "frames " + (Tenant.SALE_TIME - 1));
            Assert.Equal(new int[]{0, 1}, new int[]{play.apdat_.frmGame_.state_, bread.saleState_});
            play.Run("frames 1");
            Assert.Equal(0, bread.saleState_);
            Assert.DoesNotContain(" SALE\n", play.Screen());
        }

        [Fact]
        public void SaleDrawsMoreCustomersToTheShop()
        {
            Play play = New();
            Tenant onSale = Shop(6, 14);
            Shop(6, 15);
            onSale.saleState_ = 1;
            int picked = 0;
            for (int i = 0; i < 300; i++)
            {
                picked += play.udat_.ChooseShop(true) == onSale ? 1 : 0;
            }
            Assert.InRange(picked, 170, 230);
        }

        [Fact]
        public void ChActBusinessRefusesTenantsThatDoNotAllowIt()
        {
            Play play = New();
            GameForm game = play.apdat_.frmGame_;
            Tenant bread = Shop(6, 14);
            Shop(20, 16);
            Shop(6, 19, 0, true);
            Assert.False(game.ChActBusiness(0, new int[]{13, 0}, true));
            Assert.Equal("そこには取り付けできません", TenantData.tbmode_helpMsg);
            Assert.False(game.ChActBusiness(0, new int[]{11, 0}, false));
            Assert.False(game.ChActBusiness(0, new int[]{17, 0}, false));
            Assert.False(game.ChActBusiness(0, new int[]{19, 0}, false));
            Assert.True(game.ChActBusiness(0, new int[]{14, 0}, false));
            bread.saleState_ = 1;
            Assert.False(game.ChActBusiness(0, new int[]{14, 0}, false));
            Assert.False(game.ChActBusiness(1, new int[]{11, 0}, true));
            Assert.Equal("そこはﾘﾆｭｰｱﾙはできません", TenantData.tbmode_helpMsg);
            Assert.False(game.ChActBusiness(1, new int[]{19, 0}, false));
            game.SetActBusinessRect(1);
            bool[] marked = Array.ConvertAll(new int[]{11, 13, 14, 16, 17, 19}, x => Mapchip.GetMapchip(x, 0).flg_build_);
            Assert.Equal(new bool[]{false, false, true, true, true, false}, marked);
        }

        [Fact]
        public void RenewalAsksWithWindow68AndPaysOnYesOnly()
        {
            Play play = New();
            Tenant bread = Shop(6, 14);
            play.Run("key soft2", "frames 6", "key up", "frames 1", "key select", "frames 1");
            play.Run("key right", "frames 1", "key right", "frames 1", "key select", "frames 6");
            Assert.Contains("リニューアルしますか", play.Screen());
            Assert.Contains("パン屋  費用 500", play.Screen());
            play.Run("key down", "frames 1", "key select", "frames 2");
            Assert.Equal(new long[]{7, 3000, 10}, new long[]{play.apdat_.frmGame_.state_, play.apdat_.save_.lngs[0], bread.param_});
            play.apdat_.save_.lngs[0] = 499;
            play.Run("key select", "frames 6", "key select", "frames 2");
            Assert.Contains("お金が足りません。", play.Screen());
            Assert.Equal(new long[]{499, 10}, new long[]{play.apdat_.save_.lngs[0], bread.param_});
            play.apdat_.save_.lngs[0] = 3000;
            play.Run("frames 6", "key select", "frames 6", "key select", "frames 6", "key select", "frames 2");
            Assert.Equal(new long[]{0, 2500, 15}, new long[]{play.apdat_.frmGame_.state_, play.apdat_.save_.lngs[0], bread.param_});
        }

        [Fact]
        public void CapstoneFromTheBuildListDropsGivesTheBonusAndShowsThePowerGained()
        {
            Play play = New();
            Tenant[] shops = {Shop(6, 14), Shop(6, 15), Shop(6, 17)};
            play.Run("key soft2", "frames 6", "key select", "frames 1");
            Assert.Contains("キャップストーン 幅2 x1", play.Screen());
            play.Run("key down", "frames 1", "key down", "frames 1", "key down", "frames 1", "key select", "frames 1");
            Assert.Equal(13, TenantData.tenantBuildMode);
            play.Run("key right", "frames 1", "key right", "frames 1", "key up", "frames 1", "key select", "frames 70");
            Assert.Equal(new float[]{8, 600}, new float[]{play.apdat_.frmGame_.state_, Camera.pos.x_});
            Assert.Equal(new int[]{14, 0, 1, 0}, (int[])play.udat_.capStoneList_.ElementAt(0));
            Assert.Equal(0, play.udat_.capstoneHaveNum_[0]);
            Assert.Contains("☆", play.Screen());
            play.Run("frames 60");
            Assert.Equal(0, play.apdat_.frmGame_.state_);
            Assert.Equal(Camera.CAMERA_RECT[1][1] + Camera.HALF_VIEW, (int)Camera.pos.y_);
            Assert.Equal(new int[]{20, 20, 10}, Array.ConvertAll(shops, t => t.param_));
            Assert.Contains("キャップストーンが輝いています！", play.Screen());
            play.Run("key select", "frames 6");
            Assert.Contains("はじめてのキャップストーンです！", play.Screen());
            play.Run("key select", "frames 20");
            Assert.Contains("パワー +20", play.Screen());
            Assert.Equal(20, play.udat_.dispPyramidParam_[1]);
            play.Run("key select", "frames 1", "key select", "frames 1");
            Assert.Equal(80, ((int[])play.udat_.rbWindowList.ElementAt(0))[0]);
            play.Run("frames 21", "key soft2", "frames 6", "key select", "frames 1");
            Assert.Equal(0, play.udat_.rbWindowList.Size());
            Assert.Contains("▶道", play.Screen());
            Assert.DoesNotContain("キャップストーン", play.Screen());
        }

        [Fact]
        public void ChBuildCapstoneNeedsAFinishedRowWithSpaceAboveInsideTheSite()
        {
            Play play = New();
            GameForm game = play.apdat_.frmGame_;
            Func<int, int, bool> can = (x, y) => game.ChBuildCapstone(new int[]{x, y}, true, TenantData.tenantData_capStone, 0);
            Shop(6, 14);
            Shop(6, 15);
            Shop(6, 18);
            Shop(6, 20, 0, true);
            Shop(6, 21, 0, true);
            Assert.True(can(14, 1));
            Assert.False(can(5, 1));
            Assert.Equal("敷地外です", TenantData.tbmode_helpMsg);
            Assert.False(can(29, 1));
            Assert.False(can(8, 1));
            Assert.Equal("下に施設が必要です", TenantData.tbmode_helpMsg);
            Assert.False(can(20, 1));
            play.udat_.RegistCapStone(new int[]{18, 0}, 1, 0);
            Assert.False(can(17, 1));
            Assert.Equal("そこには設置できません", TenantData.tbmode_helpMsg);
            Shop(6, 15, 1);
            Assert.False(can(15, 1));
            Assert.False(can(13, 1));
        }

        [Fact]
        public void TheBonusReachesOnlyTheTenantsUnderTheCapstoneAndAHigherOneReleasesIt()
        {
            Play play = New();
            UserData udat = play.udat_;
            Tenant[] below = {Shop(6, 12), Shop(6, 13), Shop(6, 14), Shop(6, 15), Shop(6, 16), Shop(6, 17), Shop(6, 14, 1), Shop(6, 15, 1)};
            udat.RegistCapStone(new int[]{14, 1}, 1, 0);
            Tenant.SetCapStoneBonus(true, (int[])udat.capStoneList_.ElementAt(0));
            Tenant.Update_outTriangle();
            Assert.Equal(new int[]{10, 10, 20, 20, 10, 10, 20, 20}, Array.ConvertAll(below, t => t.param_));
            Assert.Equal(new bool[]{false, false, true, true, false, false, true, true}, Array.ConvertAll(below, t => t.temp_capStoneBonusEffect));
            Assert.Equal(new bool[]{true, false, false, false, false, true, false, false}, Array.ConvertAll(below, t => t.outTriangle_));
            udat.AddSpPyramidParam(5, 7);
            Assert.Equal(new int[]{105, 47}, udat.dispPyramidParam_);
            udat.ReleaseCapStone(new int[]{14, 2}, 1);
            Assert.Equal(new int[]{0, 1}, new int[]{udat.capStoneList_.Size(), udat.capstoneHaveNum_[0]});
            Assert.Equal(new int[]{10, 10, 10, 10, 10, 10, 10, 10}, Array.ConvertAll(below, t => t.param_));
        }

        [Fact]
        public void DestructModeOnACapstoneAsksWithWindow23AndTakesItBack()
        {
            Play play = New();
            Tenant bread = Shop(6, 14);
            Shop(6, 15);
            play.udat_.RegistCapStone(new int[]{14, 0}, 1, 0);
            Tenant.SetCapStoneBonus(true, (int[])play.udat_.capStoneList_.ElementAt(0));
            play.Run("key soft2", "frames 6", "key down", "frames 1", "key select", "frames 1");
            play.Run("key right", "frames 1", "key right", "frames 1", "key up", "frames 1", "key select", "frames 6");
            Assert.Contains("キャップストーンを撤去しますか", play.Screen());
            play.Run("key select", "frames 1");
            Assert.Equal(new int[]{0, 1, 10}, new int[]{play.udat_.capStoneList_.Size(), play.udat_.capstoneHaveNum_[0], bread.param_});
            Assert.DoesNotContain("△", play.Screen());
        }
    }
}
