/*
 * Console front end: loads the scene, prints the camera aspect and the first status, then answers
 * each input line with Player.Command until input ends.
 */
using System;
using UnityEngine;

namespace Example
{
    public class Program
    {
        public static void Main()
        {
            Player Player = new Player();
            Player.LoadScene();
            Console.WriteLine("camera aspect " + GameObject.Find("Main Camera").GetComponent<Camera>().aspect);
            Console.WriteLine(Player.Status());
            string Line;
            while ((Line = Console.ReadLine()) != null)
            {
                Console.WriteLine(Player.Command(Line));
            }
        }
    }
}
