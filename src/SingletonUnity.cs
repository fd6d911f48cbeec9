// The same component singleton as MonoSingleton, under the name some callers use.
public class SingletonUnity<T> : MonoSingleton<T> where T : MonoSingleton<T> {
}
