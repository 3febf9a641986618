using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

// MonoGame runs one game window at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game1.Tests
{
    /// <summary>
    /// Runs a MainGame a frame at a time in a real window (under Xvfb) and reaches its private
    /// state by reflection. Keys are held through MonoGame's own key list; the mouse is moved for real.
    /// Each frame waits longer than a step and is capped at one, so it runs one Update of 1/60 s.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly MainGame game = new MainGame();

        protected GameTest()
        {
            game.IsFixedTimeStep = false;
            game.MaxElapsedTime = game.TargetElapsedTime;
            HeldKeys.Clear();
            game.RunOneFrame();
            Mouse.SetPosition(0, 0);
            Frame();
        }

        public void Dispose()
        {
            HeldKeys.Clear();
            game.Dispose();
        }

        protected static List<Keys> HeldKeys
        {
            get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        protected static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
        }

        protected T Get<T>(string name)
        {
            return Field<T>(game, name);
        }

        protected GameState State
        {
            get { return Get<GameState>("gamestate"); }
        }

        private protected Character Hero
        {
            get { return Get<Character>("character"); }
        }

        protected void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                Thread.Sleep(20);
                game.RunOneFrame();
            }
        }

        /// <summary>
        /// Leaves the start screen and lets the character land on the floor.
        /// </summary>
        protected void Play()
        {
            Get<Button>("startButton").isClicked = true;
            Frame(40);
        }

        /// <summary>
        /// Puts the mouse over the button, then releases the left button there after a press.
        /// </summary>
        protected void Click(string buttonName)
        {
            Frame();
            Button button = Get<Button>(buttonName);
            Point centre = Field<Rectangle>(button, "posRec").Center;
            Hover(centre);
            SetField(button, "oldMouseState", new MouseState(centre.X, centre.Y, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            Frame();
        }

        /// <summary>
        /// Moves the mouse until the game reads it at the point; without a window manager the
        /// window's place may be off, so the warp is corrected by what the game reads.
        /// </summary>
        protected void Hover(Point point)
        {
            Point target = point;
            Mouse.SetPosition(target.X, target.Y);
            Frame();
            for (int i = 0; i < 10 && Mouse.GetState().Position != point; i++)
            {
                target += point - Mouse.GetState().Position;
                Mouse.SetPosition(target.X, target.Y);
                Frame();
            }
            Assert.Equal(point, Mouse.GetState().Position);
            Frame();
        }

        /// <summary>
        /// Wins the round at the house with the flowers it asks for.
        /// </summary>
        protected void Win()
        {
            Get<Flowers>("flowers").collected = 30;
            Get<House>("house").collisionbounds = Hero.collisionbounds;
            Frame();
            Assert.True(State.StateWin);
        }
    }
}
