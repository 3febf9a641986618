/*
 * Holds one boolean flag per screen state, plus a pause flag.
 */
namespace Game1
{
    
    public struct GameState
    {
        public bool StateStart;
        public bool StateGame;
        public bool StateGameOver;
        public bool StateWin;
        public bool Pause;
    }
}
