using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using Data.Characters;
using Data.World;

namespace Logic.Content.Logical
{
    /// <summary>
    /// Enemy templates read from a CSV of
    /// Index,Name,CharacterSet,Health,Attack,Defence,Experience,Speed rows.
    /// </summary>
    public class EnemyRepository : IContentRepository<Enemy>
    {
        //Dictionary for use in obtaining the name of content.
        private Dictionary<Enemy, Tuple<int, string>> content;
        
        //Dictionary for use in obtaining a content by name.
        private Dictionary<string, Enemy> contentByName;

        //Dictionary for use in obtaining a content by index.
        private Dictionary<int, Enemy> contentByIndex;

        public EnemyRepository(IContentRepository<CharacterSet> characterSetRepository, string filename)
        {
            content = new Dictionary<Enemy, Tuple<int, string>>();
            contentByName = new Dictionary<string, Enemy>();
            contentByIndex = new Dictionary<int, Enemy>();
            Load(characterSetRepository, filename);
        }

        /// <summary>
        /// Gets a content of type T that match's the index req.
        /// 
        /// Will return null if there were no matching content in the repository.
        /// </summary>
        /// <param name="index">The index of the content desired.</param>
        /// <returns>The content specified if in the repository. null if not.</returns>
        /// <remarks>
        /// Pre: true
        /// 
        /// Post: Returns the content in the repository. If content not found return null.
        /// </remarks>
        public Enemy GetContent(int index)
        {
            Enemy enemy = null;

            if (contentByIndex.ContainsKey(index))
            {
                enemy = contentByIndex[index];
            }

            return enemy;
        }

        /// <summary>
        /// Gets a content of type T that match's the name req.
        /// 
        /// Will return null if there were no matching content in the repository.
        /// </summary>
        /// <param name="name">The name of the content desired.</param>
        /// <returns>The content specified if in the repository. null if not.</returns>
        /// <remarks>
        /// Pre: true
        /// 
        /// Post: Returns the content in the repository. If content not found return null.
        /// </remarks>
        public Enemy GetContent(string name)
        {
            Enemy enemy = null;

            if (contentByName.ContainsKey(name))
            {
                enemy = contentByName[name];
            }

            return enemy;
        }
        /// <summary>
        /// Matches by substring of the CSV name, case-sensitive.
        /// </summary>
        public IEnumerable<KeyValuePair<Enemy, Tuple<int, string>>> GetContentEnumerable(string nameFilter)
        {
            return content.Where((c) => c.Value.Item2.Contains(nameFilter));
        }

        private void Load(IContentRepository<CharacterSet> characterSetRepository, string filename)
        {
            Enemy content = null;
            StreamReader reader = null;
            string line = null;
            string[] sLine = null;

            reader = new StreamReader(TitleContainer.OpenStream(filename));

            while ((line = reader.ReadLine()) != null)
            {
                sLine = line.Split(',');
                // A line starting with "Index" is the header; every other line needs eight fields.
                if (!(sLine[0].Equals("Index")))
                {
                    int index = Convert.ToInt32(sLine[0]);
                    string name = sLine[1];
                    string characterSetName = sLine[2];
                    int health = Convert.ToInt32(sLine[3]);
                    int attack = Convert.ToInt32(sLine[4]);
                    int defence = Convert.ToInt32(sLine[5]);
                    int experience = Convert.ToInt32(sLine[6]);
                    int speed = Convert.ToInt32(sLine[7]);

                    // An unknown character set name passes null to the enemy without an error.
                    content = new Enemy(name, characterSetRepository.GetContent(characterSetName));
                    content.CharacterStatistics.Health = health;
                    // Enemies start at full health, so MaxHealth comes from the same column.
                    content.CharacterStatistics.MaxHealth = health;
                    content.CharacterStatistics.Attack = attack;
                    content.CharacterStatistics.Defence = defence;
                    // ExperienceToNextLevel is not read and keeps the Enemy default.
                    content.CharacterStatistics.Experience = experience;
                    content.CharacterStatistics.Speed = speed;

                    // Index and name must each be unique, otherwise Add throws.
                    this.content.Add(content, new Tuple<int, string>(index, name));
                    contentByName.Add(name, content);
                    contentByIndex.Add(index, content);
                }
            }
            reader.Close();
        }
    }
}
