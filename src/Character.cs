using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game1
{
    class Character:Sprite
    {
        Vector2 oldpos;
        public Vector2 movement{get;set;}
        public bool paused;
        public Character(SpriteBatch batch, Texture2D texture, Vector2 pos):base(batch,texture,pos)
        {

        }

        /// <summary>
        /// updates actions, speed,position of the Charackter
        ///Gravity->Movment->Stop Charackter if there is no movment
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // Input, friction, gravity and movement run in this order every frame;
            // stopXYMovementIfBlocked must come after moveIfPossible because it compares the
            // clamped position with oldpos.
            getKeyInput();
            adjustSpeed();
            Gravity();
            moveIfPossible(gameTime);
            stopXYMovementIfBlocked();
        }
        /// <summary>
        /// adjust gravity of character if no ground is beneath so he can "fall"
        /// </summary>
        private void Gravity()
        {
            // checkGround returns true when the one-pixel-lower box is blocked, so gravity only
            // builds up while nothing is underfoot.
            if (!checkGround())
            {
                movement += new Vector2(0, 1) * 0.95f;
            }
        }
        /// <summary>
        /// gets input from player and moves character in corresponding direction
        /// jump if on ground!
        /// moving in x direction if within the level
        /// </summary>
        private void getKeyInput()
        {
            if (!paused)
            {
                KeyboardState ks = Keyboard.GetState();
                if (ks.IsKeyDown(Keys.Up) || ks.IsKeyDown(Keys.W))
                {
                    if (checkGround())
                    {
                        // A jump replaces the whole movement vector, so any horizontal speed held
                        // at that moment is dropped.
                        movement = new Vector2(0, -1) * 30;
                    }
                }
                if (ks.IsKeyDown(Keys.Left) || ks.IsKeyDown(Keys.A))
                {
                    // Left input stops once X falls below 20 and right input stops at width * 75,
                    // which assumes 75-pixel tiles.
                    if (position.X >= 20)
                    {
                        movement += new Vector2(-1, 0);
                    }
                }
                if (ks.IsKeyDown(Keys.Right) || ks.IsKeyDown(Keys.D))
                {
                    if (position.X < ((Level.currentLevel.width)*75))
                    {
                        movement += new Vector2(1, 0);
                    }
                }
                if (ks.IsKeyDown(Keys.Down) || ks.IsKeyDown(Keys.S))
                {
                    movement += new Vector2(0, 1);
                }
                
            }
            
        }
        /// <summary>
        /// adjust speed of current movement by reducing it
        /// </summary>
        private void adjustSpeed()
        {
            // Movement loses 10% each frame, so under steady gravity the fall speed levels off
            // near 0.95 / 0.1 = 9.5.
            movement -= movement * new Vector2(.1f, .1f);
        }
        /// <summary>
        /// adjust position of charackter depending on his movment
        /// </summary>
        /// <param name="gameTime"></param>
        private void updatePosition(GameTime gameTime)
        {
            // Dividing by 15 makes one movement unit about one pixel per 15 ms, so a 30 ms frame
            // moves twice as far.
            position = position + movement * (float)gameTime.ElapsedGameTime.TotalMilliseconds / 15;
        }
        /// <summary>
        /// adjust position only if moving is possible
        /// </summary>
        /// <param name="gameTime"></param>
        private void moveIfPossible(GameTime gameTime)
        {
            oldpos = position;
            updatePosition(gameTime);
            // oldpos is kept so stopXYMovementIfBlocked can tell which axis the collision check
            // clamped.
            position = Level.currentLevel.AviablePossibleMoves(oldpos, position, collisionbounds);
        }
        /// <summary>
        /// checks if in level currently dispayed is a tile beneath charackter 
        /// </summary>
        /// <returns></returns>
        public bool checkGround()
        {
            Rectangle checkcollisionbounds = collisionbounds;
            // The box is moved one pixel down so that a tile directly under the feet counts as
            // ground.
            checkcollisionbounds.Offset(0,1);
            return !Level.currentLevel.CheckCollision(checkcollisionbounds);
        }
        /// <summary>
        /// stops charackter if he is blocked in direction x or y
        /// strongly influeces on gravity
        /// </summary>
        private void stopXYMovementIfBlocked()
        {
            // An axis that did not change this frame has its speed zeroed, so a landing removes
            // vertical speed and a wall removes horizontal speed.
            Vector2 changedpos = position - oldpos;
            if (changedpos.X == 0)
            {
                movement *= new Vector2(0, 1);
            }
            if (changedpos.Y == 0)
            {
                movement *= new Vector2(1, 0);
            }
        }
    }
}
