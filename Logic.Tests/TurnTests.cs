/*
 * Plays turns through TurnPlayer: PlayerAction queues an action at the fixture's current time.
 * fixture.Run then calls TurnPlayer.Update every 50 ms of that clock until the action has played
 * out. Models are made with GameModelFactory from the game's loaded repositories, and enemies are
 * put in with fixture.Place. The level-up test instead uses fixture.Play, so the game screen's own
 * updates apply the level up.
 */
using System.Collections.Generic;
using Data.Characters;
using Data.Game;
using Data.World;
using Logic.Content;
using Logic.Game.Model;
using Logic.Game.Turn;
using Logic.World;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// Turns as the game screen runs them: TurnPlayer with the program's repositories, updated
    /// as time goes on. Where chance decides, what holds for every outcome is checked.
    /// </summary>
    [Collection("Game")]
    public class TurnTests
    {
        private GameFixture fixture;
        private IRepositoryManager repositories;

        public TurnTests(GameFixture fixture)
        {
            this.fixture = fixture;
            this.repositories = fixture.Game.RepositoryManager;
        }

        [Fact]
        public void AnAttackDealsAttackLessDefenceAndAKillGivesTheEnemysExperienceAndHealth()
        {
            GameModel model = new GameModelFactory(repositories).Create();
            Cell cell = model.GetTile(0, 0).Cells[3][2];
            Enemy slime = fixture.Place(model, "Slime", cell);
            TurnPlayer turnPlayer = new TurnPlayer(repositories, model);
            int health = 0;
            // Low health leaves room for the health a kill gives back.
            model.Player.CharacterStatistics.Health = 5;

            // Attacks may miss, so the player attacks up to 20 times, stopping once the slime is
            // gone.
            for (int i = 0; i < 20 && model.Enemies.Contains(slime); i++)
            {
                // Health is taken before each action, so after the loop it holds the value from
                // just before the killing blow.
                health = model.Player.CharacterStatistics.Health;
                // A path made of only the enemy's cell turns the action into an attack.
                turnPlayer.PlayerAction(new List<Cell> { cell }, fixture.Now);
                fixture.Run(0.5, turnPlayer.Update);
                Assert.Contains(model.Log, line => line == "Player attacks Slime for 3" || line == "Player's attack misses");
            }

            // The log is newest first, so the death follows the last hit; 3 is the player's Attack
            // less the slime's Defence.
            Assert.Equal(new[] { "Slime dies", "Player attacks Slime for 3" }, model.Log.GetRange(0, 2));
            Assert.DoesNotContain(slime, model.Enemies);
            Assert.Null(cell.Character);
            Assert.Equal(3, model.Player.CharacterStatistics.Experience);
            // The kill adds 3 experience and 3 health, e.g. 5 health before the last attack
            // becomes 8.
            Assert.Equal(health + 3, model.Player.CharacterStatistics.Health);

            // A Defence above the Attack blocks the hit: it neither hurts nor heals.
            Enemy other = fixture.Place(model, "Slime", cell);
            model.Player.CharacterStatistics.Defence = 5;
            model.Player.CharacterStatistics.Health = 5;
            // Five attacks give the slime chances to hit despite misses; a blocked hit is logged
            // as 0 damage.
            for (int i = 0; i < 5; i++)
            {
                new CharacterAttacker(repositories, model).Attack(other, model.Player);
            }
            Assert.Equal(5, model.Player.CharacterStatistics.Health);
            Assert.Contains(model.Log[0], new[] { "Slime attacks Player for 0", "Slime's attack misses" });
        }

        [Fact]
        public void AfterThePlayersTurnAnEnemyClosesInAndAttacks()
        {
            GameModel model = new GameModelFactory(repositories).Create();
            Tile tile = model.GetTile(0, 0);
            // The goblin starts two cells above the player at 2,2; the slime with Speed 0 must
            // stay where it is.
            Enemy goblin = fixture.Place(model, "Goblin", tile.Cells[2][0]);
            Enemy still = fixture.Place(model, "Slime", tile.Cells[1][3]);
            TurnPlayer turnPlayer = new TurnPlayer(repositories, model);
            still.CharacterStatistics.Speed = 0;

            // An empty path passes the player's turn, leaving only the enemies to act.
            turnPlayer.PlayerAction(new List<Cell>(), fixture.Now);
            fixture.Run(1, turnPlayer.Update);

            // The goblin stops on 2,1, next to the player, and attacks from there.
            Assert.Same(tile.Cells[2][1], goblin.CurrentCell);
            Assert.Same(tile.Cells[1][3], still.CurrentCell);
            Assert.Contains(model.Log[0], new[] { "Goblin attacks Player for 2", "Goblin's attack misses" });
            Assert.Equal(2, model.Turn);
            Assert.False(turnPlayer.HasActiveAction());
        }

        [Fact]
        public void AMoveWalksACellATickAndAnEdgeCellMakesTheNextTileOpenTowardsThePlayer()
        {
            GameModel model = new GameModelFactory(repositories).Create();
            Tile tile = model.GetTile(0, 0);
            TurnPlayer turnPlayer = new TurnPlayer(repositories, model);

            // 0.15 s is three 50 ms frames; after three frames the player is on 3,2, after six on
            // 4,2.
            turnPlayer.PlayerAction(new List<Cell> { tile.Cells[3][2], tile.Cells[4][2] }, fixture.Now);
            fixture.Run(0.15, turnPlayer.Update);
            Assert.Same(tile.Cells[3][2], model.Player.CurrentCell);
            // The next tile is made only once the player stands on the edge cell.
            Assert.Null(model.GetTile(1, 0));
            fixture.Run(0.15, turnPlayer.Update);

            Tile next = model.GetTile(1, 0);
            Assert.Same(tile.Cells[4][2], model.Player.CurrentCell);
            Assert.False(next.IsSideBlocked(TileSide.Left));
            Assert.True(next.Cells[0][2].IsPassable);
            Assert.InRange(model.Enemies.Count, 0, 1);
            // Entering the tile may or may not raise an event; if one comes, its setting is the
            // new tile's.
            Assert.True(turnPlayer.ExplorationEvent == null || turnPlayer.ExplorationEvent.TileSetting == next.TileSetting);
        }

        [Fact]
        public void MoreExperienceThanTheThresholdLevelsThePlayerUp()
        {
            GameModel model = fixture.Play();
            CharacterStatistics statistics = model.Player.CharacterStatistics;

            // An Experience of 10 does not yet level the player up; 11 does.
            statistics.Experience = 10;
            fixture.Run(0.3);
            Assert.Equal(10, statistics.MaxHealth);

            statistics.Experience = 11;
            statistics.Health = 4;
            fixture.Run(0.3);
            // The level up raises MaxHealth from 10 to 13, refills Health to 13, sets Speed to 6,
            // empties Experience and sets the next threshold to 20.
            Assert.Equal(new[] { 13, 13, 6, 0, 20 }, new[] { statistics.MaxHealth, statistics.Health, statistics.Speed, statistics.Experience, statistics.ExperienceToNextLevel });
            Assert.Equal("Level up!", model.Log[0]);
        }
    }
}
