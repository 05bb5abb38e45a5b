using System;
using Xunit;
using data;
using form;
using game;
using main;

namespace tests
{
    public class TouchTest
    {
        // A tap 10 pixels above a human's feet, where its name is drawn (scale 100).
        private static string TapOn(Human human)
        {
            return "tap " + (120 + (int)human.pos_.x_ - (int)Camera.pos.x_) + " " + (110 - ((int)human.pos_.y_ - (int)Camera.pos.y_));
        }

        private static Human Find(Play play, string name)
        {
            for (int i = 0; i < play.udat_.humans_.Size(); i++)
            {
                Human human = (Human)play.udat_.humans_.ElementAt(i);
                if ((human.objType_ == Human.OBJTYPE_CLERK ? human.GetClerkData().name_ : human.GetCustomerData().name_) == name)
                {
                    return human;
                }
            }
            return null;
        }

        private static string BottomBar(Play play)
        {
            return string.Join("|", Array.FindAll(play.Screen().Split('\n'), line => line.Substring(4, 4) == " 224" || line.Substring(4, 4) == " 225"));
        }

        [Fact]
        public void TappingAClerkFollowsItAndTappingItAgainOpensItsInfoWindowAfterTheHint()
        {
            Play play = new Play();
            Human clerk = Find(play, "ネフェル");
            play.Run(TapOn(clerk), "frames 6");
            Assert.Contains("人の追跡を開始します。", play.Screen());
            play.Run("key select", "frames 40");
            Assert.Equal(1, play.apdat_.camera.state_);
            Assert.Equal(clerk.screen_pos_[0], (int)Camera.pos.x_);
            Assert.Equal(clerk.screen_pos_[1], (int)Camera.pos.y_);
            Assert.Contains("ネフェル", BottomBar(play));
            Assert.Contains("▼", play.Screen());
            play.Run(TapOn(clerk), "frames 6");
            Assert.Contains("ネフェル  方針 接客", play.Screen());
            play.Run("key select", "frames 6");
            Assert.Contains("ピラミッド作りを支える", play.Screen());
            play.Run("key select", "frames 1", TapOn(clerk), "frames 6", "key select", "frames 6");
            Assert.DoesNotContain("ピラミッド作りを支える", play.Screen());
            Assert.Contains(" 111  41 ▼\n", play.Run("key soft2", "frames 1", "pinch 60", "frames 30").Screen());
        }

        [Fact]
        public void SelectKeyActsOnTheCursorsTenantTruckOrHumanAndSoftKey1OpensPyramidInfo()
        {
            Play play = new Play().Run("frames 30");
            GameForm form = play.apdat_.frmGame_;
            play.apdat_.save_.ints[AppData.EVENT_FLAG_SLOT] |= 1 << 4 | 1 << 5;
            TenantData.Build(new int[]{13, 0}, 8, 0, false, true);
            TenantData.Build(new int[]{14, 0}, 9, 0, false, true);
            play.Run("tap 160 165", "frames 6");
            Assert.Contains("施設情報", play.Screen());
            play.Run("key soft2", "frames 6");
            Assert.Contains("石屋ができました。", play.Screen());
            play.Run("key select", "frames 1", "key select", "frames 6", "key soft2", "frames 1");
            Assert.DoesNotContain("石屋ができました。", play.Screen());
            play.Run("key right", "frames 1", "key select", "frames 6");
            Assert.Contains("  16  44 案内所", play.Screen());
            play.Run("key soft2", "frames 6");
            Assert.Contains("案内所ができました。", play.Screen());
            play.Run("key select", "frames 1");
            form.SetCursorPosition(31 * 40 + 20, 20);
            play.Run("key select", "frames 6");
            Assert.Contains("トラックに石が20個あります。", play.Screen());
            play.udat_.truckStoneNum_ = 0;
            play.Run("key select", "frames 1", "key select", "frames 6");
            Assert.Contains("トラックに石がありません。", play.Screen());
            play.Run("key select", "frames 1", "key soft1", "frames 6");
            Assert.Contains("ピラミッド情報", play.Screen());
            form.SetCursorPosition(11 * 40 + 20, 20);
            Find(play, "ネフェル").seb_ = Human.SEB_SHOPPING;
            play.Run("key soft2", "frames 1", "key left", "frames 1", "key select", "frames 1");
            Assert.Equal(2, play.apdat_.camera.state_);
            play.Run("frames 30");
            Assert.Contains("お買い物中", play.Screen());
            play.udat_.humans_.AddElement(new Human(Human.OBJTYPE_CUSTOMER, 0, new int[]{12, 0}));
            play.Run("key right", "frames 1", "key right", "frames 1", "key select", "frames 30", "key select", "frames 6");
            Assert.Contains("旅人  ハート 0", play.Screen());
            play.udat_.RegistRBWindow(new int[]{0, 2, 0, 50, 0});
            play.Run("key soft2", "frames 1", "key select", "frames 1");
            Assert.Equal(30, ((int[])play.udat_.rbWindowList.FirstElement())[0]);
            play.Run("key select", "frames 1");
            Assert.Equal(80, ((int[])play.udat_.rbWindowList.FirstElement())[0]);
        }

        [Fact]
        public void DraggingScrollsTheCameraAndAFlingKeepsItsSpeed()
        {
            Play play = new Play();
            play.Run("drag 160 120 80 120");
            Assert.Equal(580f, Camera.pos.x_);
            play.Run("frames 30");
            Assert.True(Camera.pos.x_ > 620f);
        }

        [Fact]
        public void PinchScaleStaysInItsRangeAndSnapsTo100NearIt()
        {
            Play play = new Play();
            int[] pinches = new int[]{500, -500, 37, 1, 40};
            int[] scales = new int[]{200, 60, 97, 100, 100};
            for (int i = 0; i < pinches.Length; i++)
            {
                play.Run("pinch " + pinches[i]);
                Assert.Equal(scales[i], play.apdat_.frmGame_.GetScale());
            }
        }

        [Fact]
        public void DraggingOutOfTheCameraAreaIsSlowedAndTheCameraComesBackWhenReleased()
        {
            Play play = new Play();
            play.apdat_.frmGame_.SetCameraPosition(140, 80);
            play.Run("drag 40 120 120 120");
            Assert.Equal(88f, Camera.pos.x_);
            play.Run("frames 60");
            Assert.Equal(120f, Camera.pos.x_, 0.5f);
        }

        [Fact]
        public void TheCameraSettlesInsideItsAreaWhenTheCursorLiesBeyondIt()
        {
            Play play = new Play().Run("frames 40", "pinch 200", "frames 5", "key up", "frames 1", "key up", "frames 1", "key up", "frames 60");
            Assert.Contains("◎", play.Screen());
            play.Run("tap 200 196");
            for (int i = 0; i < 20; i++)
            {
                play.Run("key right", "frames 1");
            }
            play.Run("frames 200");
            float x = Camera.pos.x_;
            float y = Camera.pos.y_;
            play.Run("frames 1");
            Assert.Equal(new float[]{x, y}, new float[]{Camera.pos.x_, Camera.pos.y_});
            Assert.Equal(0, play.apdat_.camera.CheckOutOfArea());
            Assert.Equal(31, Camera.camera_address[0]);
            Assert.Contains("◎", play.Screen());
        }

        [Fact]
        public void AtAnyZoomATapOnAHumansDrawnNameSelectsThatHuman()
        {
            Play play = new Play().Run("frames 40", "pinch 200", "frames 1");
            play.apdat_.save_.ints[8] |= 1024;
            string line = Array.Find(play.Screen().Split('\n'), text => text.EndsWith(" ハサン"));
            int x = int.Parse(line.Substring(0, 4));
            int y = int.Parse(line.Substring(4, 4));
            play.Run("tap " + (x + 12) + " " + (y + 6));
            Assert.Same(Find(play, "ハサン"), play.apdat_.camera.subHuman_);
        }

        [Fact]
        public void TheChaseStateMovesTheCameraToTheHumanAtABoundedSpeedThenEnds()
        {
            Play play = new Play();
            GameForm form = play.apdat_.frmGame_;
            play.apdat_.save_.ints[8] |= 1024 | 2048;
            Human clerk = Find(play, "ネフェル");
            play.Run(TapOn(clerk), "frames 40").Run(TapOn(clerk), "frames 6");
            Assert.Contains("▶追いかける", play.Screen());
            form.SetCameraPosition(600, 80);
            int time = play.apdat_.save_.ints[4];
            play.Run("key select", "frames 1");
            Assert.Equal(4, form.state_);
            float x = Camera.pos.x_;
            for (int i = 0; i < 200 && form.state_ == 4; i++)
            {
                play.Run("frames 1");
                Assert.InRange(x - Camera.pos.x_, 0f, 2.6f);
                x = Camera.pos.x_;
            }
            Assert.Equal(0, form.state_);
            Assert.Equal(clerk.screen_pos_[0], (int)Camera.pos.x_);
            Assert.Equal(clerk.screen_pos_[1], (int)Camera.pos.y_);
            Assert.Equal(time, play.apdat_.save_.ints[4] - AppData.FRAME_TIME1);
            play.apdat_.camera.subHuman_ = null;
            form.ChangeState(4);
            play.Run("frames 1");
            Assert.Equal(0, form.state_);
        }

        [Fact]
        public void ATouchHitsAHumanInThe30By30BoxAboveItsFeet()
        {
            Play play = new Play().Run("frames 60");
            play.apdat_.save_.ints[8] |= 1024;
            Human clerk = Find(play, "ネフェル");
            int x = 120 + (int)clerk.pos_.x_ - (int)Camera.pos.x_;
            int y = 120 - ((int)clerk.pos_.y_ - (int)Camera.pos.y_);
            int[][] taps = new int[][]{new int[]{x - 15, y - 30, 1}, new int[]{x + 14, y - 1, 1}, new int[]{x - 16, y - 10, 0}, new int[]{x + 15, y - 10, 0}, new int[]{x, y - 31, 0}, new int[]{x, y, 0}};
            foreach (int[] tap in taps)
            {
                play.Run("tap " + tap[0] + " " + tap[1]);
                Assert.Equal(tap[2] == 1 ? clerk : null, play.apdat_.camera.subHuman_);
            }
            play.Run("frames 1");
            Assert.DoesNotContain("▼", play.Screen());
        }

        [Fact]
        public void InBuildModeATapMovesTheCursorADragCarriesItToTheScrollingEdgeAndTappingItBuilds()
        {
            Play play = new Play();
            TenantData.tenantBuildId = 6;
            TenantData.ChangeTBMode(0);
            play.apdat_.frmGame_.ChangeState(1);
            play.Run("frames 1", "tap 200 180", "frames 1");
            Assert.Equal(14, Camera.camera_address[0]);
            play.Run("drag 200 180 120 180", "frames 1");
            Assert.Equal(12, Camera.camera_address[0]);
            Assert.Equal(3000L, play.apdat_.save_.lngs[0]);
            play.Run("drag 120 196 200 196");
            Assert.True(Camera.pos.y_ < 50f);
            play.Run("frames 40");
            play.Run("tap " + (700 - (int)Camera.pos.x_) + " " + (100 + (int)Camera.pos.y_), "frames 1");
            Assert.Equal(2500L, play.apdat_.save_.lngs[0]);
            Assert.Equal(6, play.apdat_.mapchip_[0][14].GetTenant().GetTenantData().id_);
        }

        [Fact]
        public void CustomersComeInByTheEntranceBuyAtAnOpenShopAndLeave()
        {
            Play play = new Play();
            play.apdat_.save_.ints[AppData.EVENT_FLAG_SLOT] |= 1 << 4 | 1 << 5;
            Tenant shop = TenantData.Build(new int[]{9, 0}, 6, 0, false, true);
            while (play.udat_.humans_.Size() == 2)
            {
                play.Run("frames 1");
            }
            Human customer = (Human)play.udat_.humans_.ElementAt(2);
            Assert.Equal(Human.OBJTYPE_CUSTOMER, customer.objType_);
            Assert.Equal(10, customer.address_[0]);
            for (int i = 0; i < 100 && customer.seb_ != Human.SEB_BUY; i++)
            {
                play.Run("frames 1");
            }
            Assert.Equal(9, customer.address_[0]);
            Assert.Equal(20, shop.GetRecordIncome());
            Assert.Equal(20, play.udat_.records_[3][UserData.RECORD_SALES][0]);
            Assert.Equal(3020L, play.apdat_.save_.lngs[0]);
            Assert.Equal(1, customer.GetCustomerData().heart_);
            play.apdat_.save_.ints[8] |= 1024;
            play.Run(TapOn(customer), "frames 20");
            Assert.Equal(1, play.apdat_.camera.state_);
            play.Run("frames 150");
            Assert.False(play.udat_.humans_.Contains(customer));
            Assert.Null(play.apdat_.camera.subHuman_);
            Assert.Equal(0, play.apdat_.camera.state_);
        }

        [Fact]
        public void InDestructSaleAndRenewalTheBarShowsTheTenantUnderTheCursorAndARemovedOneIsDropped()
        {
            Play play = new Play();
            play.apdat_.save_.ints[AppData.EVENT_FLAG_SLOT] |= 1 << 4 | 1 << 5;
            TenantData.Build(new int[]{13, 0}, 6, 0, false, true);
            play.Run("tap 80 164", "key soft2", "frames 6", "key down", "frames 1", "key select", "frames 1", "key left", "frames 7");
            Assert.Equal("  27 224 入口", BottomBar(play));
            play.Run("key right", "frames 1", "key right", "frames 7");
            Assert.Equal("", BottomBar(play));
            play.Run("key right", "frames 1", "key select", "frames 1", "key soft2", "frames 1", "key left", "frames 7");
            Assert.Null(play.apdat_.mapchip_[0][13].GetTenant());
            Assert.Equal(0, play.apdat_.frmGame_.state_);
            Assert.Equal("", BottomBar(play));
            TenantData.Build(new int[]{13, 0}, 6, 0, false, true);
            play.Run("key soft2", "frames 6", "key up", "frames 1", "key select", "frames 1", "key right", "frames 7");
            Assert.Equal(7, play.apdat_.frmGame_.state_);
            Assert.StartsWith("  27 224 パン屋|", BottomBar(play));
        }

        [Fact]
        public void TheBottomBarShowsTheSelectedTenantOrHumanOrWhatIsBeingBuilt()
        {
            Play play = new Play();
            play.apdat_.save_.ints[AppData.EVENT_FLAG_SLOT] |= 1 << 4 | 1 << 5;
            play.apdat_.save_.ints[8] |= 1024;
            Tenant shop = TenantData.Build(new int[]{13, 0}, 6, 0, false, true);
            shop.AddIncome(1234);
            TenantData.Build(new int[]{14, 0}, 8, 0, false, true);
            play.Run("key right", "frames 7");
            Assert.Equal("  27 224 パン屋| 119 224 年間利益| 196 225 1,234", BottomBar(play));
            shop.AddIncome(-1300);
            play.Run("frames 1");
            Assert.Contains("-66 (red)", BottomBar(play));
            play.Run("key right", "frames 1");
            Assert.Equal("  27 224 石屋| 119 224 石の数 0個", BottomBar(play));
            play.Run("tap 70 165", "frames 1");
            Assert.Equal("  27 224 従業員部屋| 138 224 ハサン", BottomBar(play));
            play.udat_.humans_.AddElement(new Human(Human.OBJTYPE_CUSTOMER, 0, new int[]{12, 0}));
            play.Run("tap 120 190", "frames 30");
            Assert.Equal("  27 224 旅人| 139 224 ハート| 219 225 0", BottomBar(play));
            play.Run(TapOn(Find(play, "ネフェル")), "frames 30");
            Assert.Equal("  27 224 ネフェル| 179 224 接客", BottomBar(play));
            TenantData.tenantBuildId = 6;
            TenantData.ChangeTBMode(0);
            play.apdat_.frmGame_.ChangeState(1);
            play.apdat_.save_.lngs[0] = 499;
            play.Run("frames 7");
            Assert.Equal("  27 224 パン屋 1F| 119 224 費用| 208 225 500 (red)", BottomBar(play));
        }
    }
}

