/*
 * Runs the game as a screen state machine with start, play, game over and win flags. Each Update
 * first checks for transitions, then updates only the objects of the active screen, and Draw
 * renders that screen. LoadContent builds every object and resets the timer and flags, and
 * ResetLevel calls it again to restart. During play the timer counts down once per frame, and
 * pickups raise the flower count, the speed or the time. Reaching the house with enough flowers
 * wins. The world is drawn through the camera matrix; the background and HUD are not.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class MainGame : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        private Button startButton;
        private Button restartButton;
        private Button exitButton;
        private Button helpButton;

        /// <summary>
        /// Remaining time in Update frames. It starts at 1500, drops by one per unpaused play
        /// frame, and each wine adds 800; reaching 0 ends the game.
        /// </summary>
        private int maxtime;
        /// <summary>
        /// Flowers needed before touching the house counts as a win.
        /// </summary>
        private int minCollected;

        private Sprite BGsprite;
        private Sprite startBGsprite;
        private Sprite titleSprite;
        private Sprite winBack;


        private Texture2D background;
        private Texture2D titleTex;
        private Texture2D startBtntex;
        
        private SpriteFont font;
        private SpriteFont scoreFont;
        private Texture2D gameOverTex;
        private Texture2D houseTex;
        private Texture2D WinTex;
        private Texture2D HelpTex;

        /// <summary>
        /// Screen flags. Update and Draw test them in the order start, play, game over, win, and
        /// only the first set one runs.
        /// </summary>
        private GameState gamestate;
        private Character character;
        private Level board;
        private Camera viewcam;
        private Flowers flowers;
        private Basket baskets;
        private Cake cakes;
        private House house;
        private Wine vinos;

        Color scoreColor;
        KeyboardState oldState;

        /// <summary>
        /// Set once in checkWin and shown on the win screen.
        /// </summary>
        int finalScore;
        

        public MainGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.IsFullScreen = false;
            
            // Back buffer is 1024 x 650; the button and HUD positions below derive from this
            // viewport.
            graphics.PreferredBackBufferHeight = 650;
            graphics.PreferredBackBufferWidth = 1024;
            Window.Title = "Little Red Riding Block";
            

        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            IsMouseVisible = true;

            // Every load returns to the start screen with a fresh timer; ResetLevel overrides
            // these flags afterwards to skip the start screen.
            gamestate.StateGame = false;
            gamestate.StateStart = true;
            gamestate.StateGameOver = false;
            gamestate.StateWin = false;
            gamestate.Pause = false;
            maxtime = 1500;
            
            minCollected = 30;

            // LoadContent runs again on every restart, so the previous batch is disposed before a
            // new one replaces it.
            spriteBatch?.Dispose();
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Content.Load<SpriteFont>("snickels");
            scoreFont = Content.Load<SpriteFont>("TitleFont");
            

            startBGsprite = new Sprite(spriteBatch, Content.Load<Texture2D>("start8"), new Vector2(0,0));

            startBtntex = Content.Load<Texture2D>("korb");
            Vector2 startBtnSize = new Vector2(250,250);
            // Centred horizontally and 100 px below centre: (512 - 125, 325 - 125 + 100) = (387,
            // 300).
            startButton = new Button(spriteBatch, startBtntex, new Vector2(GraphicsDevice.Viewport.Width / 2 - startBtnSize.X/2, GraphicsDevice.Viewport.Height/2-startBtnSize.Y/2 + 100), startBtnSize);

            titleTex = Content.Load<Texture2D>("title");
            titleSprite = new Sprite(spriteBatch, titleTex, new Vector2(GraphicsDevice.Viewport.Width / 2 - titleTex.Width /2, GraphicsDevice.Viewport.Height / 2 - titleTex.Height/2 - 100));

            Vector2 btnSize = new Vector2(150, 80);
            // Restart sits just below the centre and exit under it; the win screen moves both with
            // RePos.
            restartButton = new Button(spriteBatch, Content.Load<Texture2D>("restart"), new Vector2(GraphicsDevice.Viewport.Width / 2 - btnSize.X/2, GraphicsDevice.Viewport.Height / 2 - btnSize.Y/2 + 30), btnSize);
            exitButton = new Button(spriteBatch, Content.Load<Texture2D>("exit"), new Vector2(GraphicsDevice.Viewport.Width / 2 - btnSize.X/2, GraphicsDevice.Viewport.Height / 2 + btnSize.Y), btnSize);
            gameOverTex = Content.Load<Texture2D>("GameOver");

            WinTex = Content.Load<Texture2D>("win");
            winBack = new Sprite(spriteBatch, WinTex, new Vector2(0, 0));

            Texture2D helpBtn = Content.Load<Texture2D>("helpBtn");
            HelpTex = Content.Load<Texture2D>("help");
            // Top-right corner of the screen; hovering it shows the help image and pauses play.
            helpButton = new Button(spriteBatch, helpBtn, new Vector2(GraphicsDevice.Viewport.Width - 150, 10), new Vector2(150, 70));

            background = Content.Load<Texture2D>("background3");
            BGsprite = new Sprite(spriteBatch, background, new Vector2(0, -100));


            // Must stay ahead of the pickups and the camera, which read Level.currentLevel while
            // they are constructed.
            board = new Level(spriteBatch, Content.Load<Texture2D>("tile"), GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
            character = new Character(spriteBatch, Content.Load<Texture2D>("char2"), new Vector2(20, 400));

            // Counts of baskets, cakes, wines and flowers placed per level.
            baskets = new Basket(3, spriteBatch,Content.Load<Texture2D>("korbcoll"));
            cakes = new Cake(2, spriteBatch, Content.Load<Texture2D>("cake"));
            vinos = new Wine(2, spriteBatch, Content.Load<Texture2D>("vino"));
            flowers = new Flowers(30, spriteBatch, Content.Load<Texture2D>("flower"));

            houseTex = Content.Load<Texture2D>("house");
            // Right edge four tiles short of the level's end, with the house bottom 10 px below y
            // 600.
            house = new House(spriteBatch,houseTex,new Vector2(((board.width - 4)*75 - houseTex.Width), 600 - houseTex.Height + 10 ));

            viewcam = new Camera(GraphicsDevice.Viewport);
           
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Runs first, so a transition takes effect in the same frame's dispatch below.
            ListenForGameStateChange();

            if (gamestate.StateStart)
            {
                startButton.Update();
            }
            else if (gamestate.StateGame)
            {
                // Input, then the character, then the camera, so the view follows this frame's
                // position.
                ListenforKeyInput();
                character.Update(gameTime);
                viewcam.Update(character.position);

                flowers.Update(character.collisionbounds);
                if(baskets.Update(character.collisionbounds))
                {
                    // A basket changes the flowers through Resize.
                    flowers.Resize();
                }
                if(cakes.Update(character.collisionbounds))
                {
                    //enhance speed
                    character.movement *= new Vector2(5, 1);
                }
                if(vinos.Update(character.collisionbounds))
                {
                    //increase runtime
                    maxtime += 800;
                }

                // Stops at 0, so the equality test in ListenForGameStateChange can fire.
                if(!gamestate.Pause && maxtime > 0)
                {
                    maxtime--;
                }

                //out of bounds?
                if (character.position.Y > 700 || character.position.X > board.width * 75)
                {
                    character.position = new Vector2(20, 400);
                    character.movement = new Vector2(0, 0);
                }

                helpButton.Update();
            }
            else if (gamestate.StateGameOver)
            {
                restartButton.Update();
                exitButton.Update();
                
                // Restart keeps the player in play; exit closes the game.
                if(restartButton.isClicked)
                {
                    ResetLevel();
                }
                if(exitButton.isClicked)
                {
                    Exit();
                }
            }
            else if (gamestate.StateWin)
            {
                
                // RePos acts once per button instance, so this layout is applied on the first win
                // frame and ignored afterwards.
                restartButton.RePos(new Vector2(650, 430));
                restartButton.Update();
                exitButton.RePos(new Vector2(650, 530));
                exitButton.Update();
                if (restartButton.isClicked)
                {
                    ResetLevel();
                }
                if (exitButton.isClicked)
                {
                    Exit();
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Start click leaves the start screen, and the timer reaching 0 during play gives game
        /// over. The house check runs every frame whatever the screen.
        /// </summary>
        private void ListenForGameStateChange()
        {
            if(startButton.isClicked)
            {
                gamestate.StateGame = true;
                gamestate.StateStart = false;
            }
            if(maxtime == 0 && gamestate.StateGame)
            {
                gamestate.StateGameOver = true;
                gamestate.StateGame = false;
            }
            // checkWin ends play only if enough flowers are held; touching the house earlier does
            // nothing.
            if(house.Update(character.collisionbounds))
            {
                checkWin();
            }

        }

        /// <summary>
        /// T restarts and Escape or the pad's Back button exits. P pauses or resumes on release,
        /// detected against last frame's state.
        /// </summary>
        private void ListenforKeyInput()
        {
            KeyboardState state = Keyboard.GetState();
            if (state.IsKeyDown(Keys.T))
            {
                ResetLevel();
            }
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                Exit();
            }
            // && binds tighter than ||, so hovering the help button pauses on its own regardless
            // of P.
            if(oldState.IsKeyDown(Keys.P) && state.IsKeyUp(Keys.P) && !gamestate.Pause && gamestate.StateGame || helpButton.isHovered)
            {
                gamestate.Pause = true;
                character.paused = true;
            }
            else if(oldState.IsKeyDown(Keys.P) && state.IsKeyUp(Keys.P) && gamestate.Pause && gamestate.StateGame && !helpButton.isHovered)
            {
                character.paused = false;
                gamestate.Pause = false;
            }

            // Saved for the next frame's release test.
            oldState = state;
        }

        /// <summary>
        /// Score is remaining frames plus minCollected times 10 plus cakes times 10. For example,
        /// 900 frames and one cake gives 900 + 300 + 10 = 1210; flowers beyond minCollected add
        /// nothing.
        /// </summary>
        private void checkWin()
        {
            if(flowers.collected >= minCollected)
            {
                gamestate.StateGame = false;
                finalScore = maxtime + minCollected * 10 + cakes.collected * 10; 
                gamestate.StateWin = true;
            }

        }

        /// <summary>
        /// Rebuilds everything through LoadContent, then jumps straight into play instead of the
        /// start screen LoadContent selects.
        /// </summary>
        private void ResetLevel()
        {
            character.position = new Vector2(20, 400);
            character.movement = new Vector2(0, 0);
            LoadContent();
            gamestate.StateStart = false;
            gamestate.StateGame = true;
            gamestate.StateGameOver = false;
            gamestate.StateWin = false;
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Background colour for every screen.
            GraphicsDevice.Clear(new Color(47,80,107));

            if (gamestate.StateStart)
            {
                spriteBatch.Begin();

                startBGsprite.Draw();
                startButton.Draw();
                titleSprite.Draw();
                
                spriteBatch.End();
            }
            else if (gamestate.StateGame)
            {
                spriteBatch.Begin();

                // First batch is screen space, so the background does not scroll.
                base.Draw(gameTime);

                BGsprite.Draw(); //background draw
                spriteBatch.End();

                // World batch uses the camera matrix, so pickups, tiles, flowers, house and
                // character scroll together.
                spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, viewcam.matrix);
                
            
                
                baskets.Draw();
                cakes.Draw();
                vinos.Draw();

                board.Draw();

                flowers.Draw();

                house.Draw();
                character.Draw();

                spriteBatch.End();
                // HUD batch is back in screen space, unaffected by the camera.
                spriteBatch.Begin();
                // Timer turns red once fewer than 800 frames remain.
                if(maxtime < 800)
                {
                    spriteBatch.DrawString(font, "Time-Left: " + maxtime, new Vector2(10, 10), Color.Red);
                }
                else
                {
                    spriteBatch.DrawString(font, "Time-Left: " + maxtime, new Vector2(10, 10), Color.White);
                }

                // Flower counter stays red until the win threshold is met.
                if(flowers.collected < minCollected)
                {
                    scoreColor = Color.Red;
                }
                else if(flowers.collected >= minCollected)
                {
                    scoreColor = Color.White;
                }
                spriteBatch.DrawString(font, flowers.collected + "/" + minCollected, new Vector2(GraphicsDevice.Viewport.Width / 2, 10), scoreColor);

                if(gamestate.Pause)
                {
                    spriteBatch.DrawString(scoreFont, "PAUSED", new Vector2(GraphicsDevice.Viewport.Width / 2 - 200, GraphicsDevice.Viewport.Height/2 - 100), Color.White);
                }

                helpButton.Draw();
                // Help image is drawn to the left of the cursor while the help button is hovered.
                MouseState spr = Mouse.GetState();
                if(helpButton.isHovered)
                {
                    spriteBatch.Draw(HelpTex,new Vector2(spr.X - HelpTex.Width,spr.Y - 10), Color.White);
                }

                spriteBatch.End();

            }
            else if (gamestate.StateGameOver)
            {
                spriteBatch.Begin();

                // Background faded with alpha 70 behind the game-over picture.
                spriteBatch.Draw(background, new Vector2(0,0), new Color(255,255,255,70));
                spriteBatch.Draw(gameOverTex, new Vector2(GraphicsDevice.Viewport.Width / 2 - gameOverTex.Width/2 - 20 , GraphicsDevice.Viewport.Height/2 - gameOverTex.Height/2), Color.White);
                restartButton.Draw();
                exitButton.Draw();
                spriteBatch.End();
            }
            else if (gamestate.StateWin)
            {
                spriteBatch.Begin();
                winBack.Draw();
                // Fixed position fitted to the win background; the buttons are moved next to it.
                spriteBatch.DrawString(scoreFont, "Your Score: " + finalScore, new Vector2(580,350) , Color.Black);
                restartButton.Draw();
                exitButton.Draw();
                spriteBatch.End();
            }
        }
    }
}
