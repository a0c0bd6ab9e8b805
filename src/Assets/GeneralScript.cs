/*
 * Picks a random puzzle number at each scene start and counts the zeros and ones in its eight-bit
 * form. It keeps static copies of those counts, which ItemScript drains as it gives bit pickups
 * their values. The static energy and health counters are shared with the player, bug, spell and
 * pickup scripts.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GeneralScript : MonoBehaviour
{
    public static int bitScore = 0;
    public static int PlayerEnergy = 0;
    bool gameOver;
    public static int health= 3;
    public static int puzzleValue;
    private string puzzleBinary;
    public static int zeros = 0;
    public static int ones = 0;
    public static int tempzeros;
    public static int tempones;
    public Text BitText;
    // Start is called before the first frame update
    void Start()
    {
        gameOver = false;
        BitText.text = "Bits: 0";
        // The upper bound is exclusive, so values run from 1 to 255 and always fit in eight bits.
        puzzleValue = UnityEngine.Random.Range(1,256);
        print(puzzleValue);

        puzzleBinary = Convert.ToString(puzzleValue, 2);
        print(puzzleBinary);

        zeros = 0;
        ones = 0;

        // Convert drops leading zeros, so they are counted here: 5 gives "101", which is five
        // padding zeros plus one inside, so six zeros and two ones.
        if(puzzleBinary.Length <8)
        {
            zeros += 8-puzzleBinary.Length;
        }

        for (int i = 0; i < puzzleBinary.Length; i++)
        {
            if(puzzleBinary[i] == '0')
            {
                zeros += 1;
            }
            else
            {
                ones += 1;
            }
        }
        tempzeros = zeros;
        tempones = ones;
    }

    // Update is called once per frame
    void Update()
    {
        if(health <= 0)
        {
            gameOver = true;
        }
        BitText.text = "Bits: "+ PlayerEnergy;
    }
}
