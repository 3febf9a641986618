/*
 * Horizontal follow camera: Update centres the view on the character's X, clamps it to the level
 * width, and rebuilds the translation matrix that MainGame passes to the world SpriteBatch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game1
{
    class Camera
    {
        public static Camera currentCam { get; private set; }
        public Viewport viewport;
        private Vector2 pos;
        public float maxviewportwidth;
        public Matrix matrix;
        Vector2 start;
        public Vector2 movement { get; set; }
    
        public Camera(Viewport vp)
        {
            currentCam = this;
            viewport = vp;
            start = new Vector2(viewport.Width / 2f, viewport.Height / 2f);
            // Furthest scroll is the level width in 75 px tiles minus the screen width, e.g. 40
            // tiles gives 3000 - 1024 = 1976. This reads Level.currentLevel, so the level must
            // exist first.
            maxviewportwidth = Level.currentLevel.width * 75 - viewport.Width;
        }

        public Vector2 camposition
        {
            get { return pos; }
            set{
                pos = value;
                if(pos.X <= 0)
                {
                    pos.X = 0;
                }
                else if(pos.X >= maxviewportwidth)
                {
                    pos.X = maxviewportwidth;
                }

            }
        }

        public void Update(Vector2 char_pos)
        {
            camposition = char_pos - new Vector2(viewport.Width / 2f, 0);
            createMatrix();
        }

        public void createMatrix()
        {
            // Only X is negated; the view never scrolls vertically.
            matrix = Matrix.CreateTranslation(new Vector3(- camposition.X, 0, 0));
        }
    }
}
