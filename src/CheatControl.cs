/*
 * Watches key presses for five fixed letter sequences and applies a cheat when one is typed in
 * full. Start fills cheatCodes in the order of the index constants, and Update tracks progress
 * through the sequence in currentCheat, resetting on any unexpected key. Cheat dispatches by
 * index. The cheats toggle the flying area, toggle the enemy group, switch the player's collider
 * between trigger and solid, disable death, or set the player's maxSpeed to 20. flyingArea,
 * ennemies and player must be assigned in the scene.
 */
using UnityEngine;

public class CheatControl : MonoBehaviour
{
    public const int FLYING_CHEAT_INDEX = 0;
    public const int REMOVE_ENNEMIES_CHEAT_INDEX = 1;
    public const int NO_COLLISION_CHEAT_INDEX = 2;
    public const int CANT_DIE_CHEAT_INDEX = 3;
    public const int SPEED_CHEAT_INDEX = 4;

    public GameObject flyingArea;
    public GameObject ennemies;
    public GameObject player;

    private string[][] cheatCodes;

    /// <summary>
    /// currentCheat is the sequence in progress and index its count of keys typed.
    /// </summary>
    private int currentCheat;
    private int index;

    private void Start()
    {
        // The array size must match the number of index constants, since each constant selects its
        // own row.
        cheatCodes = new string[5][];
        cheatCodes[FLYING_CHEAT_INDEX] = new string[] { "1", "2", "3", "f", "l", "y"};
        cheatCodes[REMOVE_ENNEMIES_CHEAT_INDEX] = new string[] { "h", "o", "t", "a", "r", "u" };
        cheatCodes[NO_COLLISION_CHEAT_INDEX] = new string[] { "a", "x", "t", "u", "r", "l" };
        cheatCodes[CANT_DIE_CHEAT_INDEX] = new string[] { "i", "m", "m", "o", "x", "f" };
        cheatCodes[SPEED_CHEAT_INDEX] = new string[] { "s", "p", "e", "e", "d", "z" };
    }

    void Update()
    {
        if(Input.anyKeyDown)
        {
            // The first key picks the sequence; only that sequence's next key advances index. The
            // inner loop repeats the same test.
            for(int i = 0; i < cheatCodes.Length; i++)
            {
                for(int j = 0; j < cheatCodes[i].Length; j++)
                {
                    // When index is 0, any sequence whose first key was pressed is accepted, and
                    // the first match in array order wins. After that, only currentCheat is
                    // checked at the current position. GetKeyDown takes the key by its name
                    // string.
                    if((index == 0 || i == currentCheat) && Input.GetKeyDown(cheatCodes[i][index]))
                    {
                        currentCheat = i;
                        index++;
                        // index is reset before Cheat runs, so typing the same sequence again
                        // applies it again, which undoes the toggling cheats.
                        if(index == cheatCodes[i].Length)
                        {
                            index = 0;
                            Cheat(i);
                        }

                        // Returning skips the reset below, which is reached only when the expected
                        // key was not pressed.
                        return;
                    }
                }
            }

            // Any other key aborts the sequence in progress, and that key does not count as the
            // start of a new one.
            index = 0;
        }
    }

    public void Cheat(int cheatIndex)
    {
        Debug.Log("Cheat Code activated!");

        switch(cheatIndex)
        {
            case FLYING_CHEAT_INDEX: FlyingCheat(); break;
            case REMOVE_ENNEMIES_CHEAT_INDEX: RemoveEnnemiesCheat(); break;
            case NO_COLLISION_CHEAT_INDEX: NoCollisionCheat(); break;
            case CANT_DIE_CHEAT_INDEX: CantDieCheat(); break;
            case SPEED_CHEAT_INDEX: SpeeedCheat(); break;
        }
    }

    private void FlyingCheat()
    {
        Debug.Log("Flying Cheat!");
        // The area is toggled from its current active state, so each activation switches it on or
        // off.
        flyingArea.SetActive(!flyingArea.active);
    }

    private void RemoveEnnemiesCheat()
    {
        Debug.Log("Remove Ennemies Cheat!");
        ennemies.SetActive(!ennemies.active);
    }

    private void NoCollisionCheat()
    {
        Debug.Log("No Collision Cheat!");
        // This switches the player's collider between trigger and solid, letting the player pass
        // through other colliders while it is a trigger.
        player.GetComponent<Collider2D>().isTrigger = !player.GetComponent<Collider2D>().isTrigger;
    }

    private void CantDieCheat()
    {
        Debug.Log("Cand Die Cheat");
        // This is one-way: nothing here sets canDie back to true.
        player.GetComponent<CatController>().canDie = false;
    }

    private void SpeeedCheat()
    {
        Debug.Log("Speed Cheat");
        // This sets a fixed value instead of toggling, so repeating the cheat changes nothing.
        player.GetComponent<CatController>().maxSpeed = 20f;
    }
}
