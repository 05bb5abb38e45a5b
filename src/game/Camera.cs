using System;
using kairo.unity.m3d4.util3d;
using kairo.unity.ui;
using data;
using form;
using main;

namespace game
{
    public class Camera
    {
        public static int[] camera_address;

        public static int[] camera_gopos;

        public static int[] camera_cpos;

        public static int[][] CAMERA_RECT;

        public static bool CAMERA_LIMIT;

        public static Vector3D pos;

        public static Vector3D old_pos;

        public static Vector3D cursor_pos;

        public static Vector3D touched_cursor_pos;

        public static int T_W = 40;

        public static int T_H = 32;

        public static int R_W = 40;

        public static int R_H = 8;

        public static int TR_H = 40;

        public const float FLING_DECAY = 0.85f;

        public const int HALF_VIEW = 120;

        private static Camera instance_;

        private static int[] drawCenter_ = new int[]{HALF_VIEW, HALF_VIEW};

        public int state_;

        public Human subHuman_;

        public Human lastHuman_;

        public Human old_subHuman_;

        public Tenant subTenant_;

        public Tenant lastTenant_;

        public Tenant old_subTenant_;

        public int lastTouchType_;

        public int cursorCnt_;

        public int catchStartCursorX_;

        public int catchStartCursorY_;

        public bool isCatching_;

        public int[] temp_spos = new int[2];

        public Vector3D v = new Vector3D();

        public Camera()
        {
            Camera.instance_ = this;
            camera_address = new int[2];
            camera_gopos = new int[2];
            camera_cpos = new int[2];
            CAMERA_RECT = new int[][]{new int[]{Map.WIDTH * T_W, Map.HEIGHT * TR_H + HALF_VIEW}, new int[]{0, -40}};
            CAMERA_LIMIT = true;
            pos = new Vector3D();
            old_pos = new Vector3D();
            cursor_pos = new Vector3D();
            touched_cursor_pos = new Vector3D();
        }

        public static Camera GetInstance()
        {
            return Camera.instance_;
        }

        public static void ConvertGlobalToScreen(Vector3D global, int[] spos)
        {
            spos[0] = (int)global.x_;
            spos[1] = (int)global.y_;
        }

        public static void ConvertGlobalToCamera(Vector3D global, int[] cpos)
        {
            Camera.ConvertScreenToCamera(global, cpos);
        }

        public static void ConvertScreenToCamera(int[] spos, int[] cpos)
        {
            cpos[0] = drawCenter_[0] + spos[0] - (int)pos.x_;
            cpos[1] = drawCenter_[1] - (spos[1] - (int)pos.y_);
        }

        public static void ConvertScreenToCamera(Vector3D spos, int[] cpos)
        {
            Camera.ConvertScreenToCamera(new int[]{(int)spos.x_, (int)spos.y_}, cpos);
        }

        public static void ConvertScreenToAddress(int[] spos, int[] address)
        {
            address[0] = (int)Math.Floor(spos[0] / (double)T_W);
            address[1] = (int)Math.Floor(spos[1] / (double)TR_H);
        }

        public static void SetDrawCenter(int x, int y, int w, int h)
        {
            drawCenter_[0] = x + w / 2;
            drawCenter_[1] = y + (HALF_VIEW - y) * h / (HALF_VIEW * 2 - y);
        }

        public void Update_pos()
        {
            GameForm form = AppData.GetInstance().frmGame_;
            MyCanvas canvas = form.canvas_;
            if (this.cursorCnt_ > 0)
            {
                this.cursorCnt_--;
            }
            UserData.GetInstance().SetDispBtmBar(this.subHuman_ != null || this.lastHuman_ != null || this.subTenant_ != null || this.lastTenant_ != null || form.state_ != GameForm.STATE_MAIN);
            if (this.state_ == 2)
            {
                if (this.MoveTo(camera_gopos[0], camera_gopos[1]))
                {
                    this.ChangeState(this.subHuman_ != null ? 1 : 0);
                    if (this.isCatching_)
                    {
                        this.isCatching_ = false;
                        form.trackingFocus_ = true;
                    }
                }
                return;
            }
            int dx = (canvas.CheckKeyRepeat(MyCanvas.VK_RIGHT) ? 1 : 0) - (canvas.CheckKeyRepeat(MyCanvas.VK_LEFT) ? 1 : 0);
            int dy = (canvas.CheckKeyRepeat(MyCanvas.VK_UP) ? 1 : 0) - (canvas.CheckKeyRepeat(MyCanvas.VK_DOWN) ? 1 : 0);
            if (dx != 0 || dy != 0)
            {
                this.ChangeState(0);
                this.subHuman_ = null;
                cursor_pos.x_ += dx * T_W;
                cursor_pos.y_ += dy * TR_H;
            }
            this.SetCameraRect();
            this.UpdateCursorAddress(dx != 0 || dy != 0);
            if (this.state_ == 1)
            {
                if (this.subHuman_ == null)
                {
                    this.ChangeState(0);
                }
                else
                {
                    this.MoveTo(this.subHuman_.screen_pos_[0], this.subHuman_.screen_pos_[1]);
                }
                return;
            }
            Vector3D speed = form.touchCameraSpeed_;
            if (!form.cameraIsTouch_ && (speed.x_ != 0f || speed.z_ != 0f))
            {
                pos.x_ += speed.x_;
                pos.y_ -= speed.z_;
                speed.Set(Math.Abs(speed.x_) < 1f ? 0f : speed.x_ * FLING_DECAY, 0f, Math.Abs(speed.z_) < 1f ? 0f : speed.z_ * FLING_DECAY);
                if (form.state_ == GameForm.STATE_MAIN)
                {
                    cursor_pos.Set(pos);
                    this.SetCameraRect();
                }
            }
            bool limit = CAMERA_LIMIT && !form.cameraIsTouch_ && !form.view_.CheckFirstTouch(17);
            float goX = limit ? Camera.Limit(cursor_pos.x_, 0) : cursor_pos.x_;
            float goY = limit ? Camera.Limit(cursor_pos.y_, 1) : cursor_pos.y_;
            float zoom = 100f / form.scale_;
            if (Math.Abs(cursor_pos.x_ - pos.x_) > 80f * zoom)
            {
                pos.x_ += (goX - pos.x_) / 8f;
            }
            if (Math.Abs(cursor_pos.y_ - pos.y_) > 60f * zoom)
            {
                pos.y_ += (goY - pos.y_) / 8f;
            }
            if (limit)
            {
                pos.x_ += (Camera.Limit(pos.x_, 0) - pos.x_) / 4f;
                pos.y_ += (Camera.Limit(pos.y_, 1) - pos.y_) / 4f;
            }
        }

        // The nearest value to v on axis i that keeps the view, at the game screen's scale, inside CAMERA_RECT.
        private static float Limit(float v, int i)
        {
            float half = HALF_VIEW * 100f / AppData.GetInstance().frmGame_.scale_;
            return Math.Max(CAMERA_RECT[1][i] + half, Math.Min(CAMERA_RECT[0][i] - half, v));
        }

        private bool MoveTo(int x, int y)
        {
            float distX = x - pos.x_;
            float distY = y - pos.y_;
            if (Math.Abs(distX) < 4f && Math.Abs(distY) < 4f)
            {
                pos.Set(x, y, 0f);
                cursor_pos.Set(pos);
                this.SetCameraRect();
                return true;
            }
            pos.x_ += distX / 4f;
            pos.y_ += distY / 4f;
            cursor_pos.Set(pos);
            camera_address[0] = (int)Math.Floor(cursor_pos.x_ / T_W);
            camera_address[1] = (int)Math.Floor(cursor_pos.y_ / TR_H);
            return false;
        }

        public void ChangeState(int state)
        {
            this.state_ = state;
        }

        public void Draw_cameraPos(Graphics g)
        {
            if (this.cursorCnt_ > 0 || !Map.IsInMap(camera_address))
            {
                return;
            }
            Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[camera_address[1]][camera_address[0]], camera_cpos);
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
            g.DrawString("◎", camera_cpos[0] + 14, camera_cpos[1] - 26);
        }

        public int CheckOutOfArea()
        {
            int result = 0;
            if (pos.x_ != Camera.Limit(pos.x_, 0))
            {
                result |= 1;
            }
            if (pos.y_ != Camera.Limit(pos.y_, 1))
            {
                result |= 2;
            }
            return result;
        }

        public void SetCameraRect()
        {
            cursor_pos.x_ = Math.Max(0, Math.Min(Map.WIDTH * T_W - 1, cursor_pos.x_));
            cursor_pos.y_ = Math.Max(0, Math.Min(Map.HEIGHT * TR_H - 1, cursor_pos.y_));
        }

        // Once a frame: the cursor's chip becomes camera_address (a touch moves the cursor, the chip follows next
        // frame, so a build-mode touch can tell the cursor's old chip); on the main screen and in destruct, sale and
        // renewal it selects the tenant there and, on the main screen after a key move, the human standing there (a
        // touch selects humans by GetTouchHuman). A removed tenant is no longer selected.
        private void UpdateCursorAddress(bool keyMoved)
        {
            Camera.ConvertScreenToAddress(new int[]{(int)cursor_pos.x_, (int)cursor_pos.y_}, camera_address);
            AppData apdat = AppData.GetInstance();
            UserData udat = UserData.GetInstance();
            int state = apdat.frmGame_.state_;
            this.lastTenant_ = udat.tenantList_.Contains(this.lastTenant_) ? this.lastTenant_ : null;
            if (state != GameForm.STATE_MAIN && state != GameForm.STATE_SALE && state != GameForm.STATE_RENEWAL && TenantData.tenantBuildMode != 5 || this.state_ != 0)
            {
                return;
            }
            this.subTenant_ = apdat.mapchip_[camera_address[1]][camera_address[0]].GetTenant();
            if (this.subTenant_ != null && this.subHuman_ == null)
            {
                this.lastTenant_ = this.subTenant_;
                this.lastTouchType_ = 2;
            }
            for (int i = 0; keyMoved && state == GameForm.STATE_MAIN && i < udat.humans_.Size() && this.subHuman_ == null; i++)
            {
                Human human = (Human)udat.humans_.ElementAt(i);
                if (human.address_[0] == camera_address[0] && human.address_[1] == camera_address[1])
                {
                    this.subHuman_ = human;
                    this.lastHuman_ = human;
                    this.lastTouchType_ = 1;
                }
            }
        }
    }
}
