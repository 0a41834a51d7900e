/*
 * A named enemy character that draws the current frame of its CharacterSet and advances its
 * walking animation every quarter second of game time. Its statistics belong to it alone, so Copy
 * gives a new enemy that shares the sprite set but has independent numbers.
 */
using Data.Game;
using Data.World;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Data.Characters
{
    public class Enemy : ICharacter
    {
        private CharacterSet characterSet;
        private CharacterStatistics characterStatistics;
        /// <summary>
        /// Defaults to zero, so the first frame change happens once total game time reaches 0.25
        /// seconds.
        /// </summary>
        private TimeSpan lastAnimationTime;

        public string Name { get; }
        public Cell CurrentCell { get; set; }

        public Position ActivePosition { get; set; }

        public Enemy(string name, CharacterSet characterSet)
        {
            this.Name = name;
            this.characterSet = characterSet;
            this.characterStatistics = new CharacterStatistics();
            ActivePosition = Position.Down_1;
        }

        public CharacterStatistics CharacterStatistics
        {
            get
            {
                return characterStatistics;
            }
        }

        public Texture2D GetTexture()
        {
            return this.characterSet.GetTexture(this.ActivePosition);
        }

        /// <summary>
        /// The sprite rectangle is one cell wide and one and a half cells tall and starts half a
        /// cell above y, so it overhangs the cell above. Example: cellWidth 40 at y 200 draws from
        /// y 180 with height 60.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int x, int y, int cellWidth)
        {
            spriteBatch.Draw(this.GetTexture(), new Rectangle(x, y - (int)(0.5 * cellWidth), cellWidth, cellWidth + (int)(0.5 * cellWidth)), Color.White);
        }

        public void Update(GameTime gameTime)
        {
            if ((gameTime.TotalGameTime - lastAnimationTime).TotalSeconds >= 0.25)
            {
                ActivePosition = characterSet.GetNextPosition(ActivePosition);
                lastAnimationTime = gameTime.TotalGameTime;
            }
        }

        /// <summary>
        /// The copy keeps the name and sprite set but starts facing Down_1 with no current cell;
        /// only the statistics are duplicated.
        /// </summary>
        public Enemy Copy()
        {
            return new Enemy(Name, characterSet)
            {
                characterStatistics = this.characterStatistics.Copy()
            };
        }

        public void Save(System.IO.StreamWriter writer)
        {
            writer.WriteLine("<Enemy Name=\"" + Name + "\" ActivePosition=\"" + ActivePosition.ToString() + "\">");
            characterStatistics.Save(writer);
            writer.WriteLine("</Enemy>");
        }
    }
}
