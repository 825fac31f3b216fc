/*
 * Keeps one player's turn statistics: tries, solved missions, the mission number dealt, and
 * whether the player has finished. Board creates the players, raises the counters through AddTry
 * and AddSolvedMissions, and replaces PlayerMission each time a mission is solved.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Windows.Forms;
#endregion

namespace Transformer
{
    class Player
    {
        private bool isAI;
        private bool hasFinished;
        private int playerNumber;
        private int chipsOnBoard;
        private int amountBrainAI;
        private int badBrainAI;
        /// <summary>
        /// Raised by one per turn through AddTry.
        /// </summary>
        private int numberTrials;
        private int solvedMissions;
        /// <summary>
        /// Mission number currently dealt to this player; 0 means none.
        /// </summary>
        private int playerMission;
        private List<Chip> currentBoard =  new List<Chip>();

        public bool IsAI
        {
            get { return isAI; }
        }

        public int PlayerNumber
        {
            get { return playerNumber; }
        }

        public int AmountBrainAI
        {
            set { amountBrainAI = value; }
        }

        public int BadBrainAI
        {
            set { badBrainAI = value; }
        }

        public int NumberTrials
        {
            get { return numberTrials; }
        }

        public int SolvedMissions
        {
            get { return solvedMissions; }
        }


        public int PlayerMission
        {
            get {return playerMission;}
            set {playerMission = value;}
        }
        public bool HasFinished
        {
            get { return hasFinished; }
            set { hasFinished = value; }
        }
        
        /// <summary>
        /// Sized to the number of grid cells passed at construction.
        /// </summary>
        private bool[] brainVektor;

        /// <summary>
        /// Both counters start at zero, and isAI and playerNumber are not reassigned anywhere after
        /// construction.
        /// </summary>
        public Player(int playerNumber, bool isAI, int chipsOnBoard)
        {
            this.playerNumber = playerNumber;
            this.isAI = isAI;
            this.chipsOnBoard = chipsOnBoard;

            DelTry();
            DelSolvedMissions();
            brainVektor = new bool[chipsOnBoard];
        }

        public void AddTry()
        {
            numberTrials = numberTrials + 1;
        }

        public void DelTry()
        {
            numberTrials = 0;
        }

        public void AddSolvedMissions()
        {
            solvedMissions = solvedMissions + 1;
        }

        public void DelSolvedMissions()
        {
            solvedMissions = 0;
        }
    }
}
