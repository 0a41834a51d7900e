/*
 * One square of a tile's 5x5 grid, holding ground textures, passability and victory flags, an
 * optional character, and selection and highlight state. It draws in two passes so Tile can put
 * all ground down before any character or overlay. It forwards updates to its character and saves
 * its coordinates and ID with the character nested inside. X and Y are positions within the tile,
 * from 0 to NUM_CELLS - 1.
 */
using Data.Characters;
using Data.Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace Data.World
{
    public class Cell : IGameMultiPassDrawable, IGameUpdateable, ISaveable
    {
        public Texture2D Texture { get; set; }
        public Texture2D OutlineTexture { get; set; }
        public Texture2D SelectTexture { get; set; }

        public int ID { get; set; }
        public int X { get; set; }
        public int Y { get; set; }

        public Tile Tile { get; set; }
        public ICharacter Character { get; set; }
        public bool IsPassable { get; set; }
        public bool IsSelected { get; set; }

        public bool IsHighlighted { get; set; }

        public bool IsVictory { get; set; }

        public Cell()
        {
            Texture = null;
            SelectTexture = null;
            OutlineTexture= null;
            Tile = null;
            IsPassable = true;
            X = 0;
            Y = 0;
            ID = -1;
            Character = null;
            IsSelected = false;
            IsHighlighted = false;
            IsVictory = false;
        }

        /// <summary>
        /// Copies only the ID, textures, passability and victory flag; the copy sits at 0,0 with no
        /// tile and no character and is neither selected nor highlighted.
        /// </summary>
        public Cell Copy()
        {
            return new Cell()
            {
                ID = this.ID,
                Texture = this.Texture,
                IsPassable = this.IsPassable,
                SelectTexture = this.SelectTexture,
                OutlineTexture = this.OutlineTexture,
                IsVictory = this.IsVictory,
            };
        }

        /// <summary>
        /// True for the outer ring of the grid; with NUM_CELLS at 5 that means X or Y equals 0 or
        /// 4, which is 16 of the 25 cells.
        /// </summary>
        public bool IsEdge()
        {
            bool isEdge = false;
            if (X == 0 || X == Tile.NUM_CELLS - 1 || Y == 0 || Y == Tile.NUM_CELLS - 1)
            {
                isEdge = true;
            }
            return isEdge;
        }

        /// <summary>
        /// A corner gets the first side whose test holds, in the order Left, Top, Right, Bottom:
        /// (0,0) gives Left, (4,0) gives Top and (4,4) gives Right. Interior cells give null.
        /// </summary>
        public TileSide? GetSide()
        {
            if (X == 0)
            {
                return TileSide.Left;
            } else if (Y == 0)
            {
                return TileSide.Top;
            } else if (X == Tile.NUM_CELLS - 1)
            {
                return TileSide.Right;
            } else if (Y == Tile.NUM_CELLS - 1)
            {
                return TileSide.Bottom;
            }
            return null;
        }

        public void Draw(int pass, SpriteBatch spriteBatch, int x, int y, int cellWidth)
        {
            if (pass == 1)
            {
                spriteBatch.Draw(Texture, new Rectangle(x, y, cellWidth, cellWidth), Color.White);
                spriteBatch.Draw(OutlineTexture, new Rectangle(x, y, cellWidth, cellWidth), Color.White);
            }
            if (pass == 2)
            {
                if (Character != null)
                {
                    Character.Draw(spriteBatch, x, y, cellWidth);
                }

                // Highlight and selection draw the same texture, so a cell that is both gets it
                // drawn twice.
                if (IsHighlighted)
                {
                    spriteBatch.Draw(SelectTexture, new Rectangle(x, y, cellWidth, cellWidth), Color.White);
                }
                if (IsSelected)
                {
                    spriteBatch.Draw(SelectTexture, new Rectangle(x, y, cellWidth, cellWidth), Color.White);
                }
            }
        }

        public void Update(GameTime gameTime)
        {
            if (Character != null)
            {
                Character.Update(gameTime);
            }
        }

        public void Save(StreamWriter writer)
        {
            writer.WriteLine("<Cell X=\"" + X + "\" Y=\"" + Y + "\" ID=\"" + ID + "\" >");
            if (Character != null)
            {
                Character.Save(writer);
            }
            writer.WriteLine("</Cell>");
        }
    }
}
