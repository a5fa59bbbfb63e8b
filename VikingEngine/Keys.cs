namespace VikingEngine
{
    /// <summary>
    /// Keyboard keys, named as in MonoGame so that a provider can map them by name.
    /// </summary>
    public enum Keys
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        D0, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        Space, OemComma, OemPeriod, Enter, Escape, Back, CapsLock,
        LeftShift, RightShift, LeftControl, RightAlt
    }
}
