/*
 * Builds a new Player from the character set named "charset-player" and gives it fixed starting
 * statistics: 10 of 10 health, attack 3, defence 1, speed 5, no experience and 10 needed for the
 * next level.
 */
using Logic.Content;

using Data.Characters;
using Data.World;
using Data.Game;

namespace Logic.Characters
{
    public class PlayerFactory
    {
        private IRepositoryManager repositoryManager;
        public PlayerFactory(IRepositoryManager repositoryManager)
        {
            this.repositoryManager = repositoryManager;
        }

        public Player Create(GameModel model)
        {
           
            // The nested initializer sets properties on the CharacterStatistics object the Player
            // already holds instead of assigning a new one.
            return new Player(repositoryManager.CharacterSetRepository.GetContent("charset-player"), model)
            {
                CharacterStatistics =
                {
                    Health = 10,
                    MaxHealth = 10,
                    Attack = 3,
                    Defence = 1,
                    Experience = 0,
                    ExperienceToNextLevel = 10,
                    Speed = 5
                }
            };
        }
    }
}
