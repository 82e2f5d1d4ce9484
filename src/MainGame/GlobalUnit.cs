using AudioData;

namespace MainGame
{
    /// <summary>
    /// Game-wide objects shared by the stages, views and player states.
    /// </summary>
    static class GlobalUnit
    {
        public static AudioManager audioManager { get; set; }

        public static FollowCamera followCamera { get; set; }

        public static SignManager signManager { get; set; }

        public static LTGame.Net.NetTimeManager netTimeManager { get; set; }
    }
}
