/*
 * Checks single rules of the game's parts: level loading, blocked movement, pickup placement,
 * button clicks and camera limits. The parts are the ones the running MainGame built in the base
 * constructor, or new ones made with its textures. The level test overwrites the shipped level
 * file and restores it in a finally block, so a failed assertion still puts the original text
 * back. Test parallelization is off for the assembly, so no other test reads the file meanwhile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game1.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, on the parts the running game built.
    /// </summary>
    public class RuleTests : GameTest
    {
        [Fact]
        public void LevelFileGivesSizeAndEmptyFieldsAreOpen()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Content", "level.txt");
            string shipped = File.ReadAllText(path);
            try
            {
                // This is two rows of three fields, where 1 is blocked and both an empty field and
                // 0 are open. Read row by row, that gives true, false, true, then false, true,
                // false.
                File.WriteAllText(path, "width=3\nheight=2\n1,,1\n,1,0\n");
                // The Level constructor reads the file itself. It borrows a texture from the
                // running board's first tile; the other arguments are null and zeros.
                Level level = new Level(null, Get<Level>("board").tiles[0, 0].texture, 0, 0);
                Assert.Equal(new[] { 3, 2 }, new[] { level.width, level.height });
                Assert.Equal(new[] { true, false, true, false, true, false },
                    new[] { level.tiles[0, 0].blocked, level.tiles[1, 0].blocked, level.tiles[2, 0].blocked,
                            level.tiles[0, 1].blocked, level.tiles[1, 1].blocked, level.tiles[2, 1].blocked });
            }
            finally
            {
                File.WriteAllText(path, shipped);
            }
        }

        [Fact]
        public void BlockedMoveSlidesAlongTheFreeAxis()
        {
            // A 40 by 80 box moving from (100, 500) to (150, 540) keeps its X step but is stopped
            // in Y at 520, the height the landed character stands at.
            Vector2 end = Get<Level>("board").AviablePossibleMoves(new Vector2(100, 500), new Vector2(150, 540), new Rectangle(0, 0, 40, 80));
            Assert.Equal(new Point(150, 520), end.ToPoint());
        }

        [Fact]
        public void PickupSpotMustSitOnGroundClearOfTilesAndItems()
        {
            Flowers flowers = Get<Flowers>("flowers");
            Texture2D texture = flowers.collectables[0].texture;
            // The flower list is replaced by two flowers at y 575, so the item check sees only
            // these two.
            flowers.collectables = new List<Collectable>
            {
                new Collectable(null, texture, new Vector2(300, 575)),
                new Collectable(null, texture, new Vector2(400, 575)),
            };
            // A 25 by 25 box at y 575 sits on the ground, and one pixel higher or lower is
            // refused. At x 1490 the same height is refused. At x 310 the box overlaps the flower
            // at 300, and it is still refused after the flower at 400 is removed.
            Assert.True(flowers.checkGround(new Rectangle(500, 575, 25, 25)));
            Assert.False(flowers.checkGround(new Rectangle(500, 574, 25, 25)));
            Assert.False(flowers.checkGround(new Rectangle(500, 576, 25, 25)));
            Assert.False(flowers.checkGround(new Rectangle(1490, 575, 25, 25)));
            Assert.False(flowers.checkGround(new Rectangle(310, 575, 25, 25)));
            flowers.collectables.RemoveAt(1);
            Assert.False(flowers.checkGround(new Rectangle(310, 575, 25, 25)));
        }

        [Fact]
        public void ButtonClicksOnlyOnAReleaseOverItAfterAPress()
        {
            // The buttons are placed around wherever the mouse now is, so the mouse is not moved.
            // One 20 by 20 button covers it; the other lies 50 pixels away.
            Point mouse = Mouse.GetState().Position;
            MouseState pressed = new MouseState(mouse.X, mouse.Y, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
            Button over = new Button(null, null, new Vector2(mouse.X - 10, mouse.Y - 10), new Vector2(20, 20));
            Button away = new Button(null, null, new Vector2(mouse.X + 50, mouse.Y + 50), new Vector2(20, 20));

            // Without a pressed old state, an Update over the button does not click. With a
            // pressed left button set as the old state, the next Update clicks the button under
            // the mouse but not the one away from it.
            over.Update();
            Assert.False(over.isClicked);
            SetField(over, "oldMouseState", pressed);
            over.Update();
            Assert.True(over.isClicked);
            SetField(away, "oldMouseState", pressed);
            away.Update();
            Assert.False(away.isClicked);
        }

        [Fact]
        public void CameraStaysWithinTheLevel()
        {
            // The camera X is the target X minus 512, clamped between 0 and 40 * 75 - 1024 = 1976.
            // So 100 gives 0, 1000 gives 488, and 5000 gives 1976.
            Camera camera = Get<Camera>("viewcam");
            camera.Update(new Vector2(100, 0));
            Assert.Equal(0, camera.camposition.X);
            camera.Update(new Vector2(1000, 0));
            Assert.Equal(488, camera.camposition.X);
            camera.Update(new Vector2(5000, 0));
            Assert.Equal(40 * 75 - 1024, camera.camposition.X);
        }
    }
}
