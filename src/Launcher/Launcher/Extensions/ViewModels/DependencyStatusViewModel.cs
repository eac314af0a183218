/*
 * View model exposing a dependency count and a has-dependencies flag. Each value is stored in its
 * own NotifyingProperty field and read and written through GetValue and SetValue.
 */
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.Extensions.ViewModels
{
    public class DependencyStatusViewModel : ViewModel
    {
        private readonly NotifyingProperty<int> NumberOfDependenciesProperty = N.Create<int>("NumberOfDependencies", 0);
        private readonly NotifyingProperty<bool> HasDependenciesProperty = N.Create<bool>("HasDependencies", false);

        public int NumberOfDependencies
        {
            get { return GetValue(NumberOfDependenciesProperty); }
            set { this.SetValue(NumberOfDependenciesProperty, value); }
        }

        public bool HasDependencies
        {
            get { return GetValue(HasDependenciesProperty); }
            set { this.SetValue(HasDependenciesProperty, value); }
        }

        protected bool Equals(DependencyStatusViewModel other)
        {
            // Equality is delegated to the NotifyingProperty objects' own Equals, not to the
            // current NumberOfDependencies and HasDependencies values.
            return Equals(NumberOfDependenciesProperty, other.NumberOfDependenciesProperty) && Equals(HasDependenciesProperty, other.HasDependenciesProperty);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((DependencyStatusViewModel) obj);
        }

        public override int GetHashCode()
        {
            // Combines the two property hashes by multiplying by 397 and then XORing. Unchecked
            // lets the multiplication wrap on overflow instead of throwing, and a null field
            // contributes 0.
            unchecked
            {
                return ((NumberOfDependenciesProperty != null ? NumberOfDependenciesProperty.GetHashCode() : 0) * 397) ^ (HasDependenciesProperty != null ? HasDependenciesProperty.GetHashCode() : 0);
            }
        }
    }
}
