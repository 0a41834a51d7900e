/*
 * Cuts a character sprite sheet into twelve separate frame textures, one per Position value, and
 * supplies the two-frame walking cycle that Player and Enemy step through. The constructor fills
 * the dictionary right away, so GetTexture works as soon as the object exists.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Data.Characters
{
    /// <summary>
    /// There are four facings with three frames each; the unsuffixed name is the middle column of
    /// the sheet and _1 and _2 are the outer columns.
    /// </summary>
    public enum Position
    {
        Left, Left_1, Left_2, Right, Right_1, Right_2, Up, Up_1, Up_2, Down, Down_1, Down_2
    }

    public class CharacterSet
    {
        private Texture2D baseTexture;
        /// <summary>
        /// CreateTextures fills this once with all twelve Position values, so a lookup by any
        /// defined Position finds an entry.
        /// </summary>
        private Dictionary<Position, Texture2D> textures;

        public CharacterSet(Texture2D texture)
        {
            this.baseTexture = texture;
            this.textures = new Dictionary<Position, Texture2D>();
            CreateTextures();
        }

        public Texture2D GetTexture(Position position)
        {
            return textures[position];
        }

        /// <summary>
        /// The sheet is read as a grid of 24x32 frames, three columns by four rows, ordered Up,
        /// Right, Down, Left from the top, so the base texture must be at least 72x128 pixels.
        /// Example: Left_2 is column 2, row 3, so its rectangle starts at (48, 96). Add throws on a
        /// repeated key, so this runs only from the constructor.
        /// </summary>
        private void CreateTextures()
        {
            textures.Add(Position.Up_1, CreateTexture(new Rectangle(0, 0, 24, 32)));
            textures.Add(Position.Up, CreateTexture(new Rectangle(24, 0, 24, 32)));
            textures.Add(Position.Up_2, CreateTexture(new Rectangle(48, 0, 24, 32)));
            textures.Add(Position.Right_1, CreateTexture(new Rectangle(0, 32, 24, 32)));
            textures.Add(Position.Right, CreateTexture(new Rectangle(24, 32, 24, 32)));
            textures.Add(Position.Right_2, CreateTexture(new Rectangle(48, 32, 24, 32)));
            textures.Add(Position.Down_1, CreateTexture(new Rectangle(0, 64, 24, 32)));
            textures.Add(Position.Down, CreateTexture(new Rectangle(24, 64, 24, 32)));
            textures.Add(Position.Down_2, CreateTexture(new Rectangle(48, 64, 24, 32)));
            textures.Add(Position.Left_1, CreateTexture(new Rectangle(0, 96, 24, 32)));
            textures.Add(Position.Left, CreateTexture(new Rectangle(24, 96, 24, 32)));
            textures.Add(Position.Left_2, CreateTexture(new Rectangle(48, 96, 24, 32)));
        }

        /// <summary>
        /// Copies the pixels under rect from the base texture into a new texture of the same size
        /// on the same graphics device; the Color buffer holds width*height entries, 768 for a
        /// 24x32 frame.
        /// </summary>
        private Texture2D CreateTexture(Rectangle rect)
        {
            Texture2D tex = new Texture2D(this.baseTexture.GraphicsDevice, rect.Width, rect.Height);
            Color[] data = new Color[rect.Width * rect.Height];
            baseTexture.GetData(0, rect, data, 0, data.Length);
            tex.SetData(data);
            return tex;
        }

        /// <summary>
        /// Alternates between the _1 and _2 frame of the current facing; any other value, including
        /// the four unsuffixed positions, falls through to the Down_1 default. Example: Left_1
        /// gives Left_2, Left_2 gives Left_1, and Left gives Down_1.
        /// </summary>
        public Position GetNextPosition(Position position)
        {
            Position newPosition = Position.Down_1;
                
            if (position == Position.Down_1)
            {
                newPosition = Position.Down_2;
            } else if (position == Position.Left_1)
            {
                newPosition = Position.Left_2;
            }
            else if (position == Position.Right_1)
            {
                newPosition = Position.Right_2;
            }
            else if (position == Position.Up_1)
            {
                newPosition = Position.Up_2;
            }
            else if (position == Position.Down_2)
            {
                newPosition = Position.Down_1;
            }
            else if (position == Position.Left_2)
            {
                newPosition = Position.Left_1;
            }
            else if (position == Position.Right_2)
            {
                newPosition = Position.Right_1;
            }
            else if (position == Position.Up_2)
            {
                newPosition = Position.Up_1;
            }
            return newPosition;
        }
    }
}
