using System;
using System.Collections.Generic;
using System.Linq;
using Data.Game;
using Data.World;
using Logic.Game.Turn;
using Logic.World;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using View.Controls;
using View.Dialogs;
using View.Game;

namespace View.Screens {
    /// <summary>
    /// Where the game is played: the player's tile and the tiles around it, the status and log
    /// panels, and Map and Pause buttons. A tap on a cell marks it and the path to it; a tap on
    /// the marked cell makes the player act along that path.
    /// </summary>
    public class GameScreen : IScreen {
        // Tiles shown each way from the player's tile.
        private const int tileRange = 1;

        private IGame game;
        private Texture2D backgroundTexture;
        private List<IGameControl> controls;
        private IDialog dialog;
        private GameModel model;
        private TurnPlayer turnPlayer;
        private Rectangle mapRectangle;
        private int cellWidth;

        public GameScreen(IGame game) {
            this.game = game;

            // background
            backgroundTexture = new Texture2D(this.game.SpriteBatch.GraphicsDevice, 1, 1);
            backgroundTexture.SetData(new Color[] { Color.Black });

            // UI
            controls = new List<IGameControl>();
            dialog = null;

            // Called after the list is created, since InitializeUI clears and refills it; it needs
            // no model, as none exists yet.
            InitializeUI();
        }

        public void Draw(GameTime gameTime) {
            Tile playerTile = game.Model.Player.CurrentCell.Tile;
            int tileWidth = Tile.NUM_CELLS * cellWidth;
            Tile tile = null;

            // background
            game.SpriteBatch.Draw(backgroundTexture, new Rectangle(0, 0, game.Resolution.Width, game.Resolution.Height), Color.White);

            // map, row by row so that characters overlap the tile row above them
            for (int i = -tileRange; i <= tileRange; i++) {
                for (int j = -tileRange; j <= tileRange; j++) {
                    tile = game.Model.GetTile(playerTile.X + j, playerTile.Y + i);
                    if (tile != null) {
                        tile.Draw(game.SpriteBatch, mapRectangle.X + (j + tileRange) * tileWidth, mapRectangle.Y + (i + tileRange) * tileWidth, cellWidth);
                    }
                }
            }

            // UI
            foreach (IGameControl control in this.controls) {
                control.Draw(gameTime);
            }

            // dialog
            if (dialog != null) {
                dialog.Draw(gameTime);
            }
        }

        public void InitializeUI() {
            var repo = game.RepositoryManager.TextureRepository;
            Button newButton = null;
            Rectangle panels;
            int numCells = (2 * tileRange + 1) * Tile.NUM_CELLS;
            int mapSize = Math.Min(game.Resolution.Width, game.Resolution.Height);
            int w = 0;

            // map: a square at the top left; landscape puts the panels beside it, portrait below
            cellWidth = mapSize / numCells;
            mapRectangle = new Rectangle(0, 0, numCells * cellWidth, numCells * cellWidth);
            if (game.Resolution.Width > game.Resolution.Height) {
                panels = new Rectangle(mapSize, 0, game.Resolution.Width - mapSize, game.Resolution.Height);
            }
            else {
                panels = new Rectangle(0, mapSize, game.Resolution.Width, game.Resolution.Height - mapSize);
            }

            // controls
            controls.Clear();
            controls.Add(new StatusPanel(game, new Rectangle(panels.X + 20, panels.Y + 20, panels.Width - 40, 200)));
            controls.Add(new LogPanel(game, new Rectangle(panels.X + 20, panels.Y + 240, panels.Width - 40, 180)));

            // map and pause buttons side by side under the panels
            w = (panels.Width - 60) / 2;
            newButton = new Button(game.SpriteBatch, new Rectangle(panels.X + 20, panels.Y + 440, w, 64), repo.GetContent("ui-button-Map"), repo.GetContent("ui-button-Map-Pressed"));
            newButton.OnClick += new Button.GameEventHandler(MapButton_OnClick);
            controls.Add(newButton);

            newButton = new Button(game.SpriteBatch, new Rectangle(panels.X + 40 + w, panels.Y + 440, w, 64), repo.GetContent("ui-button-Pause"), repo.GetContent("ui-button-Pause-Pressed"));
            newButton.OnClick += new Button.GameEventHandler(PauseButton_OnClick);
            controls.Add(newButton);

            // dialog
            if (dialog != null) {
                dialog.InitializeUI();
            }
        }

        public void CloseDialog() {
            dialog = null;
        }

        public void ShowDialog(IDialog dialog) {
            this.dialog = dialog;
        }

        public void Update(GameTime gameTime) {
            TouchCollection touches;
            TouchLocation touch = new TouchLocation();
            string text = "";

            // New Game and Continue replace the model; the turns follow the model that is played.
            if (model != game.Model) {
                model = game.Model;
                turnPlayer = new TurnPlayer(game.RepositoryManager, model);
            }

            // An open dialog alone is updated and reads the touch.
            if (dialog != null) {
                dialog.Update(gameTime);
                return;
            }

            touches = TouchPanel.GetState();
            if (touches.Count > 0) {
                touch = touches[0];
            }

            // controls
            foreach (IGameControl control in this.controls) {
                control.Update(gameTime);
            }

            // world: characters animate and the player levels up, then the turn goes on
            foreach (Tile tile in model.Tiles.Values.SelectMany(column => column.Values)) {
                tile.Update(gameTime);
            }
            turnPlayer.Update(gameTime);

            // exploration event, run once after the move that found it
            if (turnPlayer.ExplorationEvent != null) {
                text = new ExplorationEventExecutor(model).ExecuteEvent(turnPlayer.ExplorationEvent);
                turnPlayer.ExplorationEvent = null;
                if (text != "") {
                    ShowDialog(new TextDialog(game, this, text));
                    return;
                }
            }

            // end of the game
            if (model.Player.CharacterStatistics.Health == 0) {
                game.SetActiveScreen(ScreenTypes.Lose);
                return;
            }
            if (model.Player.CurrentCell.IsVictory && !turnPlayer.HasActiveAction()) {
                game.SetActiveScreen(ScreenTypes.Win);
                return;
            }

            // click controls and cells
            if (game.CanProcessInput(gameTime, touch)) {
                // Android's Back button pauses the game.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) {
                    game.SetLastInputTime(gameTime);
                    game.SetActiveScreen(ScreenTypes.Pause);
                    return;
                }

                if (touch.State != TouchLocationState.Invalid) {
                    Point pos = Vector2.Transform(new Vector2(touch.Position.X - game.Resolution.Viewport.X, touch.Position.Y - game.Resolution.Viewport.Y), game.Resolution.GetInvertMatrix()).ToPoint();
                    Cell cell = GetCell(pos);

                    foreach (Button button in controls.Where(c => c.GetType() == typeof(Button))) {
                        if (button.Rectangle.Contains(pos)) {
                            button.Click(gameTime);
                        }
                    }

                    if (cell != null && !turnPlayer.HasActiveAction()) {
                        game.SetLastInputTime(gameTime);
                        // The marked cell acts along its path: a move, or an attack on an enemy
                        // next to the player.
                        if (cell == model.SelectedCell) {
                            turnPlayer.PlayerAction(model.HighlightedCells, gameTime);
                        }
                        else {
                            new CellSelector(model).Select(model.Player, cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cell drawn at a point of the map, or null off the map or where it shows no tile.
        /// </summary>
        private Cell GetCell(Point pos) {
            Tile playerTile = model.Player.CurrentCell.Tile;
            Tile tile = null;
            int column = 0;
            int row = 0;

            if (!mapRectangle.Contains(pos)) {
                return null;
            }

            column = (pos.X - mapRectangle.X) / cellWidth;
            row = (pos.Y - mapRectangle.Y) / cellWidth;
            tile = model.GetTile(playerTile.X + column / Tile.NUM_CELLS - tileRange, playerTile.Y + row / Tile.NUM_CELLS - tileRange);
            if (tile == null) {
                return null;
            }

            return tile.Cells[column % Tile.NUM_CELLS][row % Tile.NUM_CELLS];
        }

        #region Events

        private void MapButton_OnClick(object s, GameEventArgs e) {
            game.SetLastInputTime(e.GameTime);
            ShowDialog(new MiniMapDialog(game, this));
        }

        private void PauseButton_OnClick(object s, GameEventArgs e) {
            game.SetLastInputTime(e.GameTime);
            game.SetActiveScreen(ScreenTypes.Pause);
        }

        #endregion

    }
}
