using System;
using System.IO;
using Xunit;
using kairo.unity.form;
using form;
using main;

namespace tests
{
    public class StartTest
    {
        [Fact]
        public void TheTitleOpensAndSelectStartsTheGameScreenWithItsDateAndMoney()
        {
            Console.SetOut(new StringWriter());
            example.Program host = new example.Program(new MyApplication());
            host.Run("frames 1");
            Assert.IsType<TitleForm>(FormManager.GetInstance().GetTopForm());
            Play play = new Play().Run("frames 30");
            Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
            string screen = play.Screen();
            Assert.Contains("  50   6 1\n", screen);
            Assert.Contains("  83   6 4\n", screen);
            Assert.Contains("3,000", screen);
            Assert.Equal(31 * AppData.FRAME_TIME1, play.apdat_.save_.ints[4]);
            Assert.Contains("♪ bgm_main", play.out_.ToString());
        }
    }
}
