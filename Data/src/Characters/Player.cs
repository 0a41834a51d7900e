/*
 * The player character draws and animates the same way as an enemy. On each animation tick it also
 * checks whether enough experience has been earned to level up and reports a level-up to the
 * GameModel log; the model reference is used only for that message.
 */
using Data.Game;
using Data.World;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Data.Characters
{
    public class Player : ICharacter
    {
        private GameModel model;
        private CharacterSet characterSet;
        private CharacterStatistics characterStatistics;

        private TimeSpan lastAnimationTime;

        public Cell CurrentCell { get; set; }

        public Position ActivePosition { get; set; }

        public Player(CharacterSet characterSet, GameModel model)
        {
            this.model = model;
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

        public void Draw(SpriteBatch spriteBatch, int x, int y, int cellWidth)
        {
            spriteBatch.Draw(this.GetTexture(), new Rectangle(x, y - (int)(0.5 * cellWidth), cellWidth, cellWidth + (int)(0.5 * cellWidth)), Color.White);
        }

        public void Update(GameTime gameTime)
        {
            // LevelUp is called only inside this branch, so level checks run at most once per 0.25
            // seconds of game time.
            if ((gameTime.TotalGameTime - lastAnimationTime).TotalSeconds >= 0.25)
            {
                ActivePosition = characterSet.GetNextPosition(ActivePosition);
                lastAnimationTime = gameTime.TotalGameTime;
                LevelUp();
            }
        }

        /// <summary>
        /// Requires experience strictly greater than the threshold. Example: Experience 11 with
        /// ExperienceToNextLevel 10 gives MaxHealth +3 with health refilled, Speed +1, Experience
        /// reset to 0 and a new threshold of 20. At most one level is gained per call.
        /// </summary>
        private void LevelUp()
        {
            if (characterStatistics.Experience > characterStatistics.ExperienceToNextLevel)
            {
                characterStatistics.MaxHealth += 3;
                characterStatistics.Health = characterStatistics.MaxHealth;
                characterStatistics.Speed += 1;
                characterStatistics.Experience = 0;
                characterStatistics.ExperienceToNextLevel *= 2;
                model.AddLogMessage("Level up!");
            }
        }

        /// <summary>
        /// Unlike Enemy, no name is written; the statistics element is nested inside the Player
        /// element.
        /// </summary>
        public void Save(System.IO.StreamWriter writer)
        {
            writer.WriteLine("<Player ActivePosition=\"" + ActivePosition.ToString() + "\">");
            characterStatistics.Save(writer);
            writer.WriteLine("</Player>");
        }
    }
}
