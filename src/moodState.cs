/// <summary>
/// Nine moods; nertual is zero and default, and the other four moods each have an _after value.
/// </summary>
public enum moodState { nertual, happy, happy_after, sad, sad_after, surprised, surprised_after, angry, angry_after };
