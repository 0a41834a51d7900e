/*
 * Holds a character's combat and progression numbers, all starting at zero, and writes them as one
 * self-closing XML-like element nested inside the owning Player or Enemy element.
 */
using Data.Game;

namespace Data.Characters
{
    public class CharacterStatistics : ISaveable
    {
        public int MaxHealth { get; set; }
        public int Health { get; set; }
        public int Attack { get; set; }
        public int Defence { get; set; }
        public int Experience { get; set; }
        public int ExperienceToNextLevel { get; set; }
        public int Speed { get; set; }

        public CharacterStatistics()
        {
            this.MaxHealth = 0;
            this.Health = 0;
            this.Attack = 0;
            this.Defence = 0;
            this.Experience = 0;
            this.ExperienceToNextLevel = 0;
            this.Speed = 0;
        }

        /// <summary>
        /// Returns a separate instance, so later changes to the copy's numbers do not affect this
        /// one.
        /// </summary>
        public CharacterStatistics Copy()
        {
            return new CharacterStatistics()
            {
                Health = this.Health,
                MaxHealth = this.MaxHealth,
                Attack = this.Attack,
                Defence = this.Defence,
                Experience = this.Experience,
                ExperienceToNextLevel = this.ExperienceToNextLevel,
                Speed = this.Speed
            };
        }

        /// <summary>
        /// Attributes are written in the order Health, MaxHealth, Attack, Defence, Speed,
        /// Experience, ExperienceToNextLevel.
        /// </summary>
        public void Save(System.IO.StreamWriter writer)
        {
            writer.Write("<CharacterStatistics ");
            writer.Write("Health=\"" + Health + "\" ");
            writer.Write("MaxHealth=\"" + MaxHealth + "\" ");
            writer.Write("Attack=\"" + Attack + "\" ");
            writer.Write("Defence=\"" + Defence + "\" ");
            writer.Write("Speed=\"" + Speed + "\" ");
            writer.Write("Experience=\"" + Experience + "\" ");
            writer.Write("ExperienceToNextLevel=\"" + ExperienceToNextLevel + "\" ");
            writer.WriteLine(" />");
        }

        /// <summary>
        /// Adds dh, which may be negative, then clamps the result to the range 0 to MaxHealth.
        /// Example: with Health 8 and MaxHealth 10, dh 5 gives 13, clamped to 10, and dh -20 gives
        /// -12, clamped to 0.
        /// </summary>
        public void IncrementHealth(int dh)
        {
            Health += dh;
            if (Health < 0)
            {
                Health = 0;
            } else if (Health > MaxHealth)
            {
                Health = MaxHealth;
            }
        }
    }
}
