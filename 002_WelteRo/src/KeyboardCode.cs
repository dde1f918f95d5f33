// KeyboardCode: keys of the room-number keypad; digits carry their own value.
public enum KeyboardCode
{
    Alpha0 = 0,
    Alpha1 = 1,
    Alpha2 = 2,
    Alpha3 = 3,
    Alpha4 = 4,
    Alpha5 = 5,
    Alpha6 = 6,
    Alpha7 = 7,
    Alpha8 = 8,
    Alpha9 = 9,
    Clear = 10,
    Backspace = 11,
}
