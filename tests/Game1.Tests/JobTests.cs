/*
 * Drives a whole MainGame through the base class, one xUnit fact per job. Each test starts from
 * the start screen that the base constructor built. It stages a case by setting private fields,
 * held keys or the mouse, runs frames, and reads the game's private state back by reflection. All
 * but the first two tests first call Play, so the character has landed before anything is staged.
 * The expected numbers are what one Update of 1/60 s per frame gives.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game1.Tests
{
    /// <summary>
    /// One test a job, through MainGame as it joins the parts.
    /// </summary>
    public class JobTests : GameTest
    {
        [Fact]
        public void StartLoadsEverythingAndShowsTheStartScreen()
        {
            // Tiles are indexed [column, row], so tiles[0, 12] is the leftmost tile of the bottom
            // row of the 13-row board.
            Level board = Get<Level>("board");
            Assert.True(State.StateStart);
            Assert.False(State.StateGame);
            Assert.Equal(new[] { 40, 13 }, new[] { board.width, board.height });
            Assert.True(board.tiles[0, 12].blocked);
            Assert.Equal(30, Get<Flowers>("flowers").collectables.Count);
        }

        [Fact]
        public void ClickOnTheStartButtonStartsTheRound()
        {
            Click("startButton");
            Frame();
            Assert.True(State.StateGame);
            Assert.False(State.StateStart);
        }

        [Fact]
        public void CharacterFallsWalksIntoWallsAndIsPutBack()
        {
            Play();
            // The position is read after Play and again one frame later, so a landed character
            // must stay put at (20, 520).
            Vector2 landed = Hero.position;
            Frame();
            Assert.Equal(new Point(20, 520), landed.ToPoint());
            Assert.Equal(landed, Hero.position);

            // From x 1400, holding Right for 30 frames ends at x 1460, an average of 2 pixels a
            // frame. The camera is expected 512 pixels left of the character, half the 1024-pixel
            // view width that CameraStaysWithinTheLevel uses.
            Hero.position = new Vector2(1400, 520);
            HeldKeys.Add(Keys.Right);
            Frame(30);
            Assert.Equal(new Point(1460, 520), Hero.position.ToPoint());
            Assert.Equal(Hero.position.X - 512, Get<Camera>("viewcam").camposition.X);

            HeldKeys.Clear();
            // A y of 701 is below the level and an x of 3001 is past its 40 tiles of 75 pixels
            // (3000). Both reset the character to (20, 400) with no movement left.
            Hero.position = new Vector2(500, 701);
            Frame();
            Assert.Equal(new Vector2(20, 400), Hero.position);
            Hero.position = new Vector2(3001, 520);
            Frame();
            Assert.Equal(new Vector2(20, 400), Hero.position);
            Assert.Equal(Vector2.Zero, Hero.movement);
        }

        [Fact]
        public void TouchedFlowerIsRemovedAndCounted()
        {
            Play();
            Flowers flowers = Get<Flowers>("flowers");
            // Both flowers are placed at the landed character, so the count of 2 after one frame
            // shows every touched flower is taken in the same Update.
            Collectable flower = flowers.collectables[0];
            Collectable next = flowers.collectables[1];
            flower.position = new Vector2(30, 575);
            next.position = new Vector2(35, 575);
            Frame();
            Assert.DoesNotContain(flower, flowers.collectables);
            Assert.DoesNotContain(next, flowers.collectables);
            Assert.Equal(2, flowers.collected);
        }

        [Fact]
        public void BasketAddsTenFlowersOnTheGround()
        {
            Play();
            Flowers flowers = Get<Flowers>("flowers");
            // A basket at the character adds 10 flowers to the 30 placed at start. They are
            // appended, so GetRange(30, 10) picks just the new ones.
            Get<Basket>("baskets").collectables[0].position = new Vector2(20, 570);
            Frame();
            Assert.Equal(40, flowers.collectables.Count);
            Level board = Get<Level>("board");
            foreach (Collectable added in flowers.collectables.GetRange(30, 10))
            {
                // Shifting a new flower's bounds 1 pixel down must reach a blocked tile whose top
                // equals the flower's bottom, so it rests exactly on the ground; it must also
                // overlap no other flower.
                Rectangle below = added.collisionbounds;
                below.Offset(0, 1);
                Assert.Contains(board.tiles.Cast<Tile>(), tile => tile.blocked && tile.collisionbounds.Intersects(below) && tile.collisionbounds.Top == below.Bottom - 1);
                Assert.DoesNotContain(flowers.collectables, other => other != added && other.collisionbounds.Intersects(added.collisionbounds));
            }
        }

        [Fact]
        public void CakeMultipliesHorizontalMovement()
        {
            Play();
            Get<Cake>("cakes").collectables[0].position = new Vector2(20, 570);
            // The expected 9 is the movement X after the cake and that frame's own movement step
            // have both acted on the staged 2.
            Hero.movement = new Vector2(2, 0);
            Frame();
            Assert.Equal(9f, Hero.movement.X, 3);
        }

        [Fact]
        public void WineAddsTime()
        {
            Play();
            int before = Get<int>("maxtime");
            // The expected value is the 800 the wine adds, less the 1 that each play frame takes
            // from maxtime.
            Get<Wine>("vinos").collectables[0].position = new Vector2(20, 560);
            Frame();
            Assert.Equal(before + 800 - 1, Get<int>("maxtime"));
        }

        [Fact]
        public void TimeRunsOutIntoGameOver()
        {
            Play();
            // maxtime drops by 1 each frame of play. From 1, two frames are enough for the game to
            // leave play for game over.
            int before = Get<int>("maxtime");
            Frame();
            Assert.Equal(before - 1, Get<int>("maxtime"));
            SetField(game, "maxtime", 1);
            Frame(2);
            Assert.True(State.StateGameOver);
            Assert.False(State.StateGame);
        }

        [Fact]
        public void PTogglesPauseAndHoveringHelpPauses()
        {
            Play();
            // P is held for one frame and released for the next, so each press toggles pause once.
            // While paused, maxtime stays the same from frame to frame.
            HeldKeys.Add(Keys.P);
            Frame();
            HeldKeys.Clear();
            Frame();
            Assert.True(State.Pause);
            Assert.True(Hero.paused);
            int frozen = Get<int>("maxtime");
            Frame();
            Assert.Equal(frozen, Get<int>("maxtime"));

            HeldKeys.Add(Keys.P);
            Frame();
            HeldKeys.Clear();
            Frame();
            Assert.False(State.Pause);

            // Only hovering is done here, with no click, and that alone pauses the game again.
            Hover(Field<Rectangle>(Get<Button>("helpButton"), "posRec").Center);
            Frame();
            Assert.True(State.Pause);
        }

        [Fact]
        public void RestartFromPlayGameOverAndWin()
        {
            Play();
            Level board = Get<Level>("board");
            SpriteBatch batch = Get<SpriteBatch>("spriteBatch");
            // T restarts the round in place: a new board, the old SpriteBatch disposed, and
            // maxtime at 1499. The restart button below leaves it at 1500 instead.
            HeldKeys.Add(Keys.T);
            Frame();
            HeldKeys.Clear();
            Assert.NotSame(board, Get<Level>("board"));
            Assert.True(batch.IsDisposed);
            Assert.Equal(1499, Get<int>("maxtime"));

            // A maxtime of 0 ends the round in one frame. Restarting from game over builds a new
            // Flowers object rather than resetting the old one.
            SetField(game, "maxtime", 0);
            Frame();
            Assert.True(State.StateGameOver);
            Flowers flowers = Get<Flowers>("flowers");
            Click("restartButton");
            Assert.True(State.StateGame);
            Assert.Equal(1500, Get<int>("maxtime"));
            Assert.NotSame(flowers, Get<Flowers>("flowers"));

            // The 40 frames let the character land again before Win stages the touch at the house.
            Frame(40);
            Win();
            Click("restartButton");
            Assert.True(State.StateGame);
            Assert.False(State.StateWin);
            Assert.Equal(1500, Get<int>("maxtime"));
        }

        [Fact]
        public void ExitFromPlayGameOverAndWin()
        {
            int exits = 0;
            // Exits are counted through the game's Exiting event; Escape during play fires it
            // once.
            game.Exiting += (sender, args) => exits++;
            Play();
            HeldKeys.Add(Keys.Escape);
            Frame();
            HeldKeys.Clear();
            Assert.Equal(1, exits);

            SetField(game, "maxtime", 0);
            Frame();
            Click("exitButton");
            Assert.Equal(2, exits);

            // The exit button stays clicked, so it fires on each frame until the restart.
            Click("restartButton");
            // The counter is reset after the restart, so only the win screen's exit click is
            // counted.
            exits = 0;
            Frame(40);
            Win();
            Click("exitButton");
            Assert.Equal(1, exits);
        }

        [Fact]
        public void WinScoresTimeFlowersAndCakes()
        {
            Play();
            Cake cakes = Get<Cake>("cakes");
            cakes.collectables[0].position = new Vector2(20, 570);
            Frame();
            Assert.Equal(1, cakes.collected);

            // With 29 flowers, one short of the 30 that Win sets, touching the house does not win.
            Get<Flowers>("flowers").collected = 29;
            Get<House>("house").collisionbounds = Hero.collisionbounds;
            Frame();
            Assert.False(State.StateWin);

            Win();
            // The score is expected to be the remaining maxtime plus 300 plus 10, with 30 flowers
            // and 1 cake taken in this round.
            Assert.Equal(Get<int>("maxtime") + 300 + 10, Get<int>("finalScore"));
        }
    }
}
