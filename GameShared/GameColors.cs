/*
 * Shared palette that the tile, grass, tree and name tag builders draw from, given as hex strings
 * or RGB bytes. The fields are static but not readonly, so assigning one changes the colour of
 * every object built after that.
 */
namespace GameShared
{
    public static class GameColors
    {
		public static VikingEngine.Color White = VikingEngine.Color.FromHex("cfc6b8");
		public static VikingEngine.Color Blue = VikingEngine.Color.FromHex("3cacd7");
		public static VikingEngine.Color Purple = VikingEngine.Color.FromHex("b078f6");
		public static VikingEngine.Color Yellow = VikingEngine.Color.FromHex("ffc417");
		public static VikingEngine.Color Red = new VikingEngine.Color(230, 70, 45);
        public static VikingEngine.Color Brown = new VikingEngine.Color(190, 120, 90); 
        public static VikingEngine.Color Green = VikingEngine.Color.FromHex("36ef7a");
        public static VikingEngine.Color DarkPurple  = new VikingEngine.Color(70, 45, 60);
        public static VikingEngine.Color LighterPurple  = new VikingEngine.Color(122, 68, 74);
    }
}
