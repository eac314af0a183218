using System.Windows;

namespace SharedResources
{
    /// <summary>Short registration of dependency properties.</summary>
    public static class D
    {
        /// <summary>Registers property <paramref name="name"/> of type <typeparamref name="T"/> on <typeparamref name="TOwner"/>, defaulting to default(T).</summary>
        public static DependencyProperty Register<T, TOwner>(string name)
        {
            return DependencyProperty.Register(name, typeof(T), typeof(TOwner), new PropertyMetadata(default(T)));
        }
    }
}
