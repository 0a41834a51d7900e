/*
 * Checks the content the running game loads and the CSV parsers behind it. The first test takes
 * the repositories from the shared GameFixture's game and asks each one for the names the game
 * code requests. It also checks that a lookup by name, by index and by filter reaches the same
 * object. The second test writes three small CSV files and builds the cell, text and exploration
 * event repositories straight from them. It then checks header skipping, flags in any letter case,
 * escaped line breaks and decimals read under a German culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Data.Characters;
using Data.World;
using Logic.Content;
using Logic.Content.Logical;
using Logic.Content.Raw;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// The Game collection shares one GameFixture, and so one started game with its loaded content,
    /// with every other test class in that collection.
    /// </summary>
    [Collection("Game")]
    public class ContentTests
    {
        private GameFixture fixture;

        /// <summary>
        /// xUnit makes a new instance for each test but passes in the same collection fixture every
        /// time.
        /// </summary>
        public ContentTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EveryRepositoryAnswersByNameIndexAndFilterForTheNamesTheCodeUses()
        {
            IRepositoryManager repositories = fixture.Game.RepositoryManager;
            // Each word needs two button textures, e.g. "ui-button-Map" and
            // "ui-button-Map-Pressed".
            string[] words = { "BackToGame", "MainMenu", "Quit", "NewGame", "Continue", "Resume", "Save", "Map", "Pause" };
            string[] textures = { "textures-selectedCell", "textures-outline-cell", "textures-outline-tile", "ui-LogPanel-background",
                "ui-StatusPanel-background", "ui-dialog-background", "ui-dialog-fade", "ui-label-game-win", "ui-label-game-lose",
                "ui-label-game-title", "ui-label-game-pause" };
            string[] floors = { "grass", "grass-dark", "desert", "cave-floor", "win-floor", "win-circle" };
            string[] walls = { "grass-tree", "desert-mountain", "cave-wall", "win-wall" };
            // Single throws unless the filter yields exactly one entry; its Key is the texture and
            // Value.Item1 the key used below to look the same texture up again.
            var playerTexture = repositories.TextureRepository.GetContentEnumerable("charset-player").Single();

            // Eleven named textures plus two for each of the nine words make 29 lookups, and each
            // must return something.
            Assert.All(textures.Concat(words.Select(w => "ui-button-" + w)).Concat(words.Select(w => "ui-button-" + w + "-Pressed")),
                name => Assert.NotNull(repositories.TextureRepository.GetContent(name)));
            Assert.Same(playerTexture.Key, repositories.TextureRepository.GetContent(playerTexture.Value.Item1));
            Assert.NotNull(repositories.FontRepository.GetContent("default"));
            Assert.NotNull(repositories.SongRepository.GetContent("title"));
            Assert.NotNull(repositories.SoundRepository.GetContent("hit"));

            Assert.All(floors, name => Assert.True(repositories.CellRepository.GetContent(name).IsPassable));
            Assert.All(walls, name => Assert.False(repositories.CellRepository.GetContent(name).IsPassable));
            Assert.All(floors.Concat(walls), name => Assert.NotNull(repositories.CellRepository.GetContent(name).Texture));
            // Value.Item2 holds an entry's name, so exactly one cell, win-circle, may be marked
            // IsVictory.
            Assert.Equal(new[] { "win-circle" }, repositories.CellRepository.GetContentEnumerable("").Where(c => c.Key.IsVictory).Select(c => c.Value.Item2));
            // Looking grass up by its ID must give back the very instance found by name.
            Assert.Same(repositories.CellRepository.GetContent("grass"), repositories.CellRepository.GetContent(repositories.CellRepository.GetContent("grass").ID));

            // Each character set, the player's and every enemy's, cuts its twelve frames.
            Assert.Same(repositories.CharacterSetRepository.GetContent("charset-player"), repositories.CharacterSetRepository.GetContent(playerTexture.Value.Item1));
            // For every set the filter "charset" yields, each Position's frame must have an area
            // of 24 × 32 = 768 pixels.
            Assert.All(repositories.CharacterSetRepository.GetContentEnumerable("charset"), set =>
                Assert.All(Enum.GetValues<Position>(), position => Assert.Equal(24 * 32, set.Key.GetTexture(position).Width * set.Key.GetTexture(position).Height)));
            Assert.All(repositories.EnemyRepository.GetContentEnumerable(""), enemy =>
            {
                Assert.NotNull(enemy.Key.GetTexture());
                Assert.Same(enemy.Key, repositories.EnemyRepository.GetContent(enemy.Value.Item1));
                Assert.InRange(enemy.Key.CharacterStatistics.Speed, 1, 5);
            });
            // The player's set is the one set with no enemy, so e.g. five sets go with four
            // enemies.
            Assert.Equal(repositories.CharacterSetRepository.GetContentEnumerable("charset").Count() - 1, repositories.EnemyRepository.GetContentEnumerable("").Count());

            Assert.All(Enum.GetValues<TileSetting>(), setting =>
                Assert.NotEmpty(repositories.ExplorationEventRepository.GetContentEnumerable(setting.ToString())));
            Assert.Null(repositories.TextRepository.GetContent(0));
        }

        [Fact]
        public void TheParsersSkipTheHeaderAndReadFlagsInAnyCaseAndNewLinesInTexts()
        {
            // The indices 3 and 4 come from the Index column, so a lookup by 0 finds nothing.
            Write("test-cells.csv", "Index,Name,Texture,IsPassable,IsVictory", "3,floor,none,TRUE,false", "4,goal,none,true,True");
            // The verbatim string keeps backslash and n as two characters, which the text parser
            // has to turn into a line break.
            Write("test-text.csv", "Index,Name,Text", @"0,two,first\nsecond");
            // "Cave in" has the setting Grass, so a filter matching part of a name would also
            // return it for "Cave".
            Write("test-events.csv", "Index,Name,TileSetting,HealthChange,Chance,Text", "0,Cave in,Grass,-1,0.5,Rocks", "1,bats,Cave,-2,0.25,Bats");

            CellRepository cells = new CellRepository(new MockRepository<Texture2D>(), "test-cells.csv");
            TextRepository texts = new TextRepository("test-text.csv");
            ExplorationEventRepository events = null;
            CultureInfo culture = CultureInfo.CurrentCulture;

            // Chances are read with a decimal point also where the culture writes a decimal comma.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // The finally restores the culture even if parsing throws, so later tests in the
            // shared process do not run under de-DE.
            try
            {
                events = new ExplorationEventRepository("test-events.csv");
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            // Three lines give two cells, because the header line is not stored.
            Assert.Equal(2, cells.GetContentEnumerable("").Count());
            Assert.True(cells.GetContent("floor").IsPassable);
            Assert.False(cells.GetContent("floor").IsVictory);
            Assert.True(cells.GetContent(4).IsVictory);
            Assert.Null(cells.GetContent("Index"));
            Assert.Null(cells.GetContent(0));

            Assert.Equal("first\nsecond", texts.GetContent("two"));
            Assert.Null(texts.GetContent(1));

            // The filter is the exact TileSetting, not a part of the name.
            Assert.Equal(new[] { "bats" }, events.GetContentEnumerable("Cave").Select(e => e.Value.Item2));
            Assert.Equal(0.25, events.GetContent("bats").Chance);
            Assert.Null(events.GetContent("Index"));
        }

        private static void Write(string name, params string[] lines)
        {
            File.WriteAllLines(Path.Combine(AppContext.BaseDirectory, name), lines);
        }
    }
}
