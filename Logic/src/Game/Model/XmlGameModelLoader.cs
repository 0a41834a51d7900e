/*
 * Rebuilds a saved game from an XML document into the GameModel handed to the constructor; Load
 * fills that model in place and returns nothing. Load reads the Turn attribute, then the Log and
 * Tiles elements. Each tile is built from its setting and four sides, added to the model, and
 * filled cell by cell from the cell repository by saved ID. A Player or Enemy child of a cell is
 * recreated, given its saved statistics and moved onto that cell. Missing Log, Tiles, Player,
 * Enemy or statistics elements are skipped, but a missing required attribute makes .Value throw a
 * NullReferenceException.
 */
using System;
using System.IO;

using System.Xml.Linq;

using Data.Characters;
using Data.Game;
using Data.World;

using Logic.Characters;
using Logic.Content;
using Logic.World;

namespace Logic.Game.Model {
    class XmlGameModelLoader {
        private IRepositoryManager repositoryManager;
        private GameModel model;
        private XDocument document;

        public XmlGameModelLoader(IRepositoryManager repositoryManager, GameModel model, XDocument document) {
            this.repositoryManager = repositoryManager;
            this.model = model;
            this.document = document;
        }

        public void Load() {
            XElement xGameModel = document.Element("GameModel");
            // Convert.ToInt32 throws a FormatException if Turn is not a whole number.
            model.Turn = Convert.ToInt32(xGameModel.Attribute("Turn").Value);
            XElement xLog = xGameModel.Element("Log");
            LoadLog(xLog);
            XElement xTiles = xGameModel.Element("Tiles");
            LoadTiles(xTiles);
        }

        /// <summary>
        /// The file holds the log oldest first; each message is put in front of the ones before
        /// it, so the model gets its newest-first order back.
        /// </summary>
        private void LoadLog(XElement xLog) {
            string message = "";
            if(xLog == null) {
                return;
            }
            // For example, messages "a", "b", "c" in the file leave the log as "c", "b", "a".
            foreach (XElement xText in xLog.Elements("text")) {
                message = xText.Attribute("message").Value;
                model.Log.Insert(0, message);
            }
        }

        private void LoadTiles(XElement xTiles) {
            if(xTiles == null) {
                return;
            }
            foreach (XElement xTile in xTiles.Elements("Tile")) {
                LoadTile(xTile);
            }
        }

        private void LoadTile(XElement xTile) {
            Tile tile = null;
            int x = 0, y = 0;
            TileSetting tileSetting;
            // A side with no Side element stays false, meaning not blocked.
            bool[] sides = new bool[4];

            if(xTile == null) {
                return;
            }

            x = Convert.ToInt32(xTile.Attribute("X").Value);
            y = Convert.ToInt32(xTile.Attribute("Y").Value);
            tileSetting = (TileSetting) Enum.Parse(typeof(TileSetting), xTile.Attribute("TileSetting").Value);

            // The Sides and Cells elements are required: if either is absent, calling Elements on
            // the null result throws.
            foreach(XElement xSide in xTile.Element("Sides").Elements("Side")) {
                int index = Convert.ToInt32(xSide.Attribute("Index").Value);
                bool blocked = Convert.ToBoolean(xSide.Attribute("Blocked").Value);
                // An Index outside 0 to 3 throws an IndexOutOfRangeException.
                sides[index] = blocked;
            }

            tile = new Tile(tileSetting, sides, repositoryManager.TextureRepository.GetContent("textures-outline-tile"));
            tile.X = x;
            tile.Y = y;
            // The tile is added to the model before its cells are loaded, and each cell below is
            // stored into this same tile object.
            model.AddTile(x, y, tile);

            foreach(XElement xCell in xTile.Element("Cells").Elements("Cell")) {
                LoadCell(xCell, tile);
            }
        }

        private void LoadCell(XElement xCell, Tile tile) {
            Cell cell = null;
            int x = 0, y = 0;
            int id = 0;

            if(xCell == null) {
                return;
            }

            x = Convert.ToInt32(xCell.Attribute("X").Value);
            y = Convert.ToInt32(xCell.Attribute("Y").Value);
            id = Convert.ToInt32(xCell.Attribute("ID").Value);
            // The saved ID picks the kind of cell; its position and owning tile come from the file
            // and are set on the returned object.
            cell = repositoryManager.CellRepository.GetContent(id).Copy();
            cell.X = x;
            cell.Y = y;
            cell.Tile = tile;
            // Cells are indexed [x][y], so coordinates outside the tile's grid throw.
            tile.Cells[x][y] = cell;

            XElement xPlayer = xCell.Element("Player");
            LoadPlayer(xPlayer, cell);
            XElement xEnemy = xCell.Element("Enemy");
            LoadEnemy(xEnemy, cell);
        }

        private void LoadPlayer(XElement xPlayer, Cell cell) {
            PlayerFactory factory = new PlayerFactory(repositoryManager);
            Player player = null;
            if(xPlayer == null) {
                return;
            }
            // The player starts with the factory's default statistics; if the file has no
            // CharacterStatistics element those defaults remain, such as 10 of 10 health.
            player = factory.Create(model);
            // Each Player element replaces model.Player, so if several cells hold one, the last
            // read wins.
            model.Player = player;

            XElement xCharacterStatistics = xPlayer.Element("CharacterStatistics");
            LoadCharacterStatistics(xCharacterStatistics, player.CharacterStatistics);

            CharacterMover playerMover = new CharacterMover(player);
            playerMover.Move(cell);

            // Enum.Parse throws an ArgumentException for a name that is not a Position value.
            player.ActivePosition = (Position) Enum.Parse(typeof(Position), xPlayer.Attribute("ActivePosition").Value);
        }

        /// <summary>
        /// Once the element is present, all seven attributes are required and each must parse as an
        /// integer.
        /// </summary>
        private void LoadCharacterStatistics(XElement xStats, CharacterStatistics stats) {
            if(xStats == null) {
                return;
            }
            stats.Health = Convert.ToInt32(xStats.Attribute("Health").Value);
            stats.MaxHealth = Convert.ToInt32(xStats.Attribute("MaxHealth").Value);
            stats.Attack = Convert.ToInt32(xStats.Attribute("Attack").Value);
            stats.Defence = Convert.ToInt32(xStats.Attribute("Defence").Value);
            stats.Speed = Convert.ToInt32(xStats.Attribute("Speed").Value);
            stats.Experience = Convert.ToInt32(xStats.Attribute("Experience").Value);
            stats.ExperienceToNextLevel = Convert.ToInt32(xStats.Attribute("ExperienceToNextLevel").Value);
        }

        private void LoadEnemy(XElement xEnemy, Cell cell)
        {
            Enemy enemy = null;
            string name = "";
            if(xEnemy == null) {
                return;
            }
            name = xEnemy.Attribute("Name").Value;
            // Enemies are looked up by name rather than by index, and the saved statistics then
            // overwrite the values from the repository entry.
            enemy = repositoryManager.EnemyRepository.GetContent(name).Copy();

            XElement xCharacterStatistics = xEnemy.Element("CharacterStatistics");
            LoadCharacterStatistics(xCharacterStatistics, enemy.CharacterStatistics);

            CharacterMover enemyMover = new CharacterMover(enemy);
            enemyMover.Move(cell);
            // Unlike the player, every enemy found is kept, in the order the cells are read.
            model.Enemies.Add(enemy);

            enemy.ActivePosition = (Position) Enum.Parse(typeof(Position), xEnemy.Attribute("ActivePosition").Value);
        }
    }
}
