// The levels; a level's name is the text whose id is its value + 3000.
public enum MissionName {
    Mission1 = 1,
    Mission2,
    Mission3,
}
