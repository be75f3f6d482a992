using System.ComponentModel;

namespace UI_Functions
{
    /// <summary>
    /// Base of the view models: tells the bindings which property has a new value.
    /// </summary>
    public class base_vm : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string property_name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property_name));
        }
    }
}
