// Stand-in for the maker's kairo.unity.resource loader (art is missing).
namespace kairo.unity.resource
{
    public class Resource
    {
        public kairo.unity.ui.Image[] img;
        public kairo.unity.ui.Seb[] seb;
        public kairo.unity.ui.Sound[] sound;

        public Resource(int imgNum, int sebNum, kairo.unity.ui.Sound[] sounds)
        {
            img = new kairo.unity.ui.Image[imgNum];
            for (int i = 0; i < imgNum; i++)
            {
                img[i] = new kairo.unity.ui.Image(40, 40);
            }
            seb = new kairo.unity.ui.Seb[sebNum];
            for (int i = 0; i < sebNum; i++)
            {
                seb[i] = new kairo.unity.ui.Seb(40, 40);
            }
            sound = sounds ?? new kairo.unity.ui.Sound[0];
        }

        public void DrawSeb(kairo.unity.ui.Graphics g, float x, float y, int sebId, int frame)
        {
        }
    }
}
