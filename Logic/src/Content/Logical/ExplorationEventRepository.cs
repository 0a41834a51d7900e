using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using Data.Characters;
using Data.World;

namespace Logic.Content.Logical
{
    /// <summary>
    /// Exploration events read from a CSV of Index,Name,TileSetting,HealthChange,Chance,Text rows.
    /// </summary>
    public class ExplorationEventRepository : IContentRepository<ExplorationEvent>
    {
        //Dictionary for use in obtaining the name of content.
        private Dictionary<ExplorationEvent, Tuple<int, string>> content;
        
        //Dictionary for use in obtaining a content by name.
        private Dictionary<string, ExplorationEvent> contentByName;

        //Dictionary for use in obtaining a content by index.
        private Dictionary<int, ExplorationEvent> contentByIndex;

        public ExplorationEventRepository(string filename)
        {
            content = new Dictionary<ExplorationEvent, Tuple<int, string>>();
            contentByName = new Dictionary<string, ExplorationEvent>();
            contentByIndex = new Dictionary<int, ExplorationEvent>();
            Load(filename);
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
        public ExplorationEvent GetContent(int index)
        {
            ExplorationEvent explorationEvent = null;

            if (contentByIndex.ContainsKey(index))
            {
                explorationEvent = contentByIndex[index];
            }

            return explorationEvent;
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
        public ExplorationEvent GetContent(string name)
        {
            ExplorationEvent explorationEvent = null;

            if (contentByName.ContainsKey(name))
            {
                explorationEvent = contentByName[name];
            }

            return explorationEvent;
        }

        /// <summary>
        /// Here the filter is a TileSetting name compared for equality, not a substring; an unknown
        /// name throws.
        /// </summary>
        public IEnumerable<KeyValuePair<ExplorationEvent, Tuple<int, string>>> GetContentEnumerable(string nameFilter)
        {
            TileSetting tileSetting = (TileSetting) Enum.Parse(typeof(TileSetting), nameFilter);
            return content.Where((c) => c.Key.TileSetting == tileSetting);
        }
        
        private void Load(string filename)
        {
            ExplorationEvent content = null;
            StreamReader reader = null;
            string line = null;
            string[] sLine = null;

            reader = new StreamReader(TitleContainer.OpenStream(filename));

            while ((line = reader.ReadLine()) != null)
            {
                sLine = line.Split(',');
                // A line starting with "Index" is the header; every other line needs six fields.
                if (!(sLine[0].Equals("Index")))
                {
                    int index = Convert.ToInt32(sLine[0]);
                    string name = sLine[1];
                    string text;
                    int healthChange;
                    double chance;
                    string tileSetting = sLine[2];

                    healthChange = Convert.ToInt32(sLine[3]);
                    // The file writes Chance with a decimal point, whatever the device's culture.
                    chance = Convert.ToDouble(sLine[4], CultureInfo.InvariantCulture);
                    // Text is cut at the first comma, since lines are split on every comma.
                    text = sLine[5];
                    // A literal backslash-n in the file becomes a newline, allowing multi-line
                    // text in one CSV row.
                    text = text.Replace("\\n", "\n");
                    TileSetting setting = (TileSetting)Enum.Parse(typeof(TileSetting), tileSetting);

                    content = new ExplorationEvent()
                    {
                        HealthChange = healthChange,
                        Text = text,
                        Chance = chance,
                        TileSetting = setting
                    };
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
