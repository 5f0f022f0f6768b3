/*
 * Holds a level's name, elevation and numeric id as a bindable model built on the shared base.
 */
namespace AlneNex.One.ViewRange.Model
{
    public class LevelInfo : AlneNex.One.Commons.Models.ModelBase
    {
        private string name;
        private double elevation;

        public LevelInfo()
        {
        }

        public string Name
        {
            get => name;
            set 
            { 
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public double Elevation
        {
            get => elevation;
            // Setting Elevation raises no change notification; only a Name change does.
            set => elevation = value;
        }

        public long Id { get; set; }
    }
}
