// Sound effects, in the clip-slot order of CEffectSounds._audioClips.
public enum Sounds
{
    Button,
    GetLetter,
    Fail,
    Win,
    Wrong,
    Reward
}

// Letter sprite indices, A to Z as 0 to 25.
public enum Alphabet
{
    Alphabet_A, Alphabet_B, Alphabet_C, Alphabet_D, Alphabet_E, Alphabet_F, Alphabet_G,
    Alphabet_H, Alphabet_I, Alphabet_J, Alphabet_K, Alphabet_L, Alphabet_M, Alphabet_N,
    Alphabet_O, Alphabet_P, Alphabet_Q, Alphabet_R, Alphabet_S, Alphabet_T, Alphabet_U,
    Alphabet_V, Alphabet_W, Alphabet_X, Alphabet_Y, Alphabet_Z
}

// Pet groups: 0 easy, 1 normal, 2 hard. The Hard first clear grants a pet of this group.
public enum StatusType
{
    PetDesign = 2
}
