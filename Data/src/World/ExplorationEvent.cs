/*
 * Plain data for an event tied to a tile setting: its text, a health change and a chance value,
 * which default to empty text, zero change, Grass and zero chance.
 */
namespace Data.World
{
    public class ExplorationEvent
    {
        public int HealthChange { get; set; }
        public string Text { get; set; }
        public double Chance { get; set; }

        public TileSetting TileSetting { get; set; }

        public ExplorationEvent()
        {
            this.HealthChange = 0;
            this.Text = "";
            this.TileSetting = TileSetting.Grass;
            this.Chance = 0;
        }
    }
}
