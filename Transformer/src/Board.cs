/*
 * Holds a grid of two-colored chips with one gap, the row of mission chips a player must match,
 * and the players who take turns. The constructor builds and shuffles the chips, shuffles the
 * missions into a 1-based array and deals one mission to each player from index 1 on. LoadContent
 * must run next: it computes the cell positions and loads the current mission. Shift slides a line
 * of chips into the gap, and Update and Draw animate that move over ShiftDuration. DiffVektor
 * compares front-color counts with the current mission, and PlayerChange uses that result to score
 * a turn and pass play on.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Windows.Forms;
#endregion

namespace Transformer
{
	class Board
	{
		const float ChipSpacing = 1.0f;
		const float ChipScale = 1.0f;
        const float MissionSpacing = 1.5f;
        const float MissionScale = 0.30f;
		const float ShiftDuration = 0.1f;
		// Two dimensional size of the array
        private int width;
        private int height;
		/// <summary>
		/// Number of chips actually created. The layout fill loop and the per-chip vectors index
		/// this many entries, so it has to equal the number of cells the constructor does not skip.
		/// </summary>
		private int chipComplement;
        private int maxColor;
		
		private List<Chip> chips;
        private List<MissionSet> missions;
        private List<MissionChip> missionChips;
		private int missionComplement;
        private int missionSetNumber;
		
        // Two dimensional array of the board chips
        private Chip[,] layout;
        /// <summary>
        /// Slots 1..missionComplement hold the shuffled missions and slot 0 is never filled, so
        /// LoadMission(0) finds null and shows no mission chips.
        /// </summary>
        private MissionSet[] missionSet;
        private MissionChip[] missionLayout;

		/// <summary>
		/// Resting translation of each grid cell, filled by LoadContent; while a shift runs, Draw
		/// interpolates between two of these.
		/// </summary>
		private Matrix[,] boardPositionMatrices;
        /// <summary>
        /// Only 20 slots, so a mission can show at most 20 chips.
        /// </summary>
        private Matrix[,] missionPositionMatrices;
		/// <summary>
		/// Grid cell of the gap. Shift moves it to the cell that was picked; the constructor never
		/// assigns it, so it starts at (0, 0).
		/// </summary>
		private int emptyX;
		private int emptyY;

        private Billboard billboard;
        /// <summary>
        /// Last GameTime seen by Update, kept so Draw can pass it to the billboard.
        /// </summary>
        private GameTime billboardTime;
        /// <summary>
        /// Set from outside through Alpha and copied to the billboard on every Update.
        /// </summary>
        private float alpha = 0;
        private bool transition = false;

		private Camera camera;
		private Lighting lighting;
		private LightingEffect lightingEffect;

		private Model chipModel;
        private Model missionChipModel;
		private Matrix[] chipTransforms;
        private Matrix[] missionChipTransforms;
		
        private PictureSet currentPictureSet;
		/// <summary>
		/// Chips moved by the latest Shift. A non-empty list means an animation is running, and
		/// further shifts are ignored until Update clears it.
		/// </summary>
		private List<Chip> shiftingChips;
		/// <summary>
		/// Unit step (-1, 0 or 1) of the current shift; Draw subtracts it to find each moving
		/// chip's previous cell.
		/// </summary>
		private int shiftX;
		private int shiftY;
		private float currentShiftTime;
        
        /// <summary>
        /// For each mission color, the front-color count on the board minus the count the mission
        /// asks for, or 0 for colors the mission does not request.
        /// </summary>
        private int[] diffVector;

        private int rotationCount = 3;
        private int currentMission = 1;

        private int numberOfPlayer;
        private int currentPlayer;
        /// <summary>
        /// Mission set 0 serves as the dealer: NextMission hands out mission numbers, and
        /// PlayerChange treats a returned 0 as no mission left.
        /// </summary>
        private MissionSet missionHead;
        /// <summary>
        /// Index 0 is a player who never gets a mission; the real players are 1..numberOfPlayer.
        /// </summary>
        private List<Player> players;

        public bool Transition
        {
            get { return transition; }
            set { transition = value; }
        }

        public float Alpha
        {
            set { alpha = value; }
        }

		public int ChipComplement
		{
			get { return chipComplement; }
		}

        public int RotationCount
        {
            get { return rotationCount; }
            set { rotationCount = value; }
        }

        public int CurrentPlayer
        {
            get { return currentPlayer; }
            set { currentPlayer = value; }
        }

        public List<Player> Players
        {
            get { return players; }
        }

		public IEnumerable<Chip> Chips
		{
			get { return chips; }
		}

        public IEnumerable<MissionChip> MissionChips
        {
            get { return missionChips; }
        }

		/// <summary>
		/// Returns null for the gap and for cells the constructor skipped.
		/// </summary>
		public Chip GetChip(int x, int y)
		{
			return layout[x, y];
		}

		/// <summary>
		/// Puts a chip into the gap cell without moving emptyX/emptyY, so that cell is still
		/// reported as the gap.
		/// </summary>
		public Chip SetChip(Chip setChip)
		{
			return layout[emptyX, emptyY] = setChip;
		}

		public int EmptyX
		{
			get { return emptyX; }
		}

		public int EmptyY
		{
			get { return emptyY; }
		}

		public Camera Camera
		{
			get { return camera; }
		}

		public LightingEffect LightingEffect
		{
			get { return lightingEffect; }
		}

		public PictureSet CurrentPictureSet
		{
			get { return currentPictureSet; }
		}

		public bool IsShifting
		{
			get { return shiftingChips.Count > 0; }
		}

		public int ShiftX
		{
			get { return shiftX; }
		}

		public int ShiftY
		{
			get { return shiftY; }
		}

        public int[] DiffVector
        {
            get { return diffVector; }
        }

        public int CurrentMission
        {
            get { return currentMission; }
            set { currentMission = value;}
        }

        public int NumberOfPlayer
        {
            get { return numberOfPlayer; }
            set { numberOfPlayer = value; }
        }

		/// <summary>
		/// Board size and color count come from OptionMemory, so those options must be set before
		/// construction.
		/// </summary>
		public Board(int missionSetNumber, int numberOfPlayer)
		{
            width = OptionMemory.Width;
            height = OptionMemory.Height;
			chipComplement = OptionMemory.ChipComplement;
            maxColor = OptionMemory.MaxColor;
			chips = new List<Chip>();
			missions = new List<MissionSet>();
            missionChips = new List<MissionChip>();
		    lighting = new Lighting();
			lightingEffect = new LightingEffect();
			shiftingChips = new List<Chip>();

            players = new List<Player>();

            this.missionSetNumber = missionSetNumber;
            this.numberOfPlayer = numberOfPlayer;

            // First Initialisation of the missionset 
            missionHead = new MissionSet(0, missionSetNumber);

			// The camera argument grows with whichever is larger: width relative to 1280, or
			// height weighted by 1.2 relative to 720.
			camera = new Camera(Math.Max(width / 1280.0f, height * 1.2f / 720.0f) * 4.0f * 12000.0f);
            currentPictureSet = PictureDatabase.GetNextPictureSet(OptionMemory.MissionDesign);
			
            // Create the chips and store them in the array
			layout = new Chip[width, height];
            missionLayout = new MissionChip[20];

			boardPositionMatrices = new Matrix[width, height];
            missionPositionMatrices = new Matrix[20, 1];

            // x and back step through every unordered pair of distinct colors: (0,1), (0,2) …
            // (0,maxColor-1), then (1,2) and so on, giving each chip a different pair.
            int x = 0, y = 0;
			int back = y + 1;
            
            for (int i = 0; i < height; i++)
			{
				for (int j = 0; j < width; j++)
				{
                    bool workaround = false;
                    // With 5 or 7 colors, some cells get no chip: column 3 of rows 0 and 2, or
                    // columns 3 to 5 of row 0. LoadContent skips the same cells.
                    switch (maxColor)
                    {
                        case 5:
                            if ((i == 0 || i == 2) && j == 3)
                                workaround = true;
                            break;
                        case 7:
                            if (i == 0 && (j == 3 || j == 4 || j == 5))
                                workaround = true;
                            break;
                        default:
                            workaround = false;
                            break;
                    }
                    
                    if (workaround)
                        continue;

                    Chip chip = new Chip();
					chips.Add(chip);

					chip.XPosition = j;
					chip.YPosition = i;

                    // A random coin decides which color of the pair faces up.
                    if (RandomHelper.NextBool())
					{
						chip.FrontColor = back;
						chip.BackColor = x;
					}
					else
					{
						chip.FrontColor = x;
						chip.BackColor = back;
					}

                    back++;
                    
                    // Example with maxColor 5: after the pair (0,4), back reaches 5, so x becomes
                    // 1 and back becomes 2.
                    if (back >= maxColor)
                    {
                        x++;
                        back = x + 1;
                    }

                    // The chip texture is a horizontal strip with one equal slice per color, and
                    // the slice count is the larger of MaxDesignColor and maxColor. Example: 5
                    // colors with MaxDesignColor 7 gives a scale of 1/7, so front color 2 starts
                    // at u = 2/7.
                    float texCoordScaleX;
                    if (OptionMemory.MaxDesignColor > maxColor)
                    {
                        texCoordScaleX = 1 / (float)OptionMemory.MaxDesignColor;
                    }
                    else
                    {
                        texCoordScaleX = 1 / (float)maxColor;
                    }
                    Vector2 texCoordScale = new Vector2(texCoordScaleX, 1);
                    chip.TexCoordScale = texCoordScale;
                    chip.TexCoordTranslationFront = new Vector2(chip.FrontColor * texCoordScaleX,
                                                                             0);
                    chip.TexCoordTranslationBack = new Vector2(chip.BackColor * texCoordScaleX,
                                                                             0);
				}
			}

            // Rearrange the chips
            for (int i = 0; i < 50; i++)
			{
				// Fifty random swaps exchange grid coordinates between chips; the chips list
				// itself stays in creation order.
				int firstChip = RandomHelper.Next(0, chipComplement - 1);
				int secondChip = RandomHelper.Next(0, chipComplement - 1);

				int tempX = chips[firstChip].XPosition;
				chips[firstChip].XPosition = chips[secondChip].XPosition;
				chips[secondChip].XPosition = tempX;

				int tempY = chips[firstChip].YPosition;
				chips[firstChip].YPosition = chips[secondChip].YPosition;
				chips[secondChip].YPosition = tempY;
			}

            ResetFlipped();

            // Chips are placed by their shuffled coordinates, and the skipped cells stay null.
            for (int i = 0; i < chipComplement; i++)
            {
                layout[chips[i].XPosition, chips[i].YPosition] = chips[i];
            }

            // Create the missionset and store them in the array
            missionHead.ResetMission();
            missionComplement = missionHead.MissionComplement;
            // One extra slot because missions are stored from index 1.
            missionSet = new MissionSet[missionComplement+1];

            for (int i = 1; i <= missionComplement; i++)
           
            {
                MissionSet mission = new MissionSet(i, missionSetNumber);
                missions.Add (mission);
            }

            // Rearrange the missionset
            RandomHelper.Randomize<MissionSet>(missions);

			// Offset 1 leaves slot 0 empty, so a currentMission of 0 means no mission.
			missions.CopyTo(missionSet, 1);
            currentMission = 1;

            // Create Player and store in array
            Player player;

            // Creates numberOfPlayer + 1 players. Player 0 keeps PlayerMission 0, and each later
            // player draws the next mission from missionHead. OptionMemory.PlayerAI is indexed by
            // the same number.
            for (int i = 0; i <= numberOfPlayer; i++)
            {
                player = new Player(i,OptionMemory.PlayerAI[i],width*height);
                if (i > 0)
                    player.PlayerMission = missionHead.NextMission();
                players.Add (player);
            }

            int setPlayer = 0;

            if (setPlayer == 0)
                currentPlayer = RandomHelper.Next(1, numberOfPlayer);
            else
                currentPlayer = setPlayer;

            // The first mission shown is the one dealt to the starting player, replacing the 1 set
            // above.
            currentMission = players[currentPlayer].PlayerMission;
		}

		/// <summary>
		/// Depends on the layout and missionSet built by the constructor, because it ends by
		/// loading the current mission.
		/// </summary>
		public void LoadContent()
		{
			chipModel = Transformer.Instance.Content.Load<Model>("Models/Chip");
			chipTransforms = new Matrix[chipModel.Bones.Count];
			chipModel.CopyAbsoluteBoneTransformsTo(chipTransforms);

			// Scales the root bone. The spacing below uses the scaled x and y factors, so cell
			// distance follows the chip's drawn size.
			chipTransforms[0].M11 *= ChipScale;
			chipTransforms[0].M22 *= ChipScale;
			chipTransforms[0].M33 *= ChipScale;

			float maxScale = Math.Max(chipTransforms[0].M11, chipTransforms[0].M22);
			// Cell pitch is the model's bounding-sphere radius times the larger of the x and y
			// scales.
			float spacing = chipModel.Meshes[0].BoundingSphere.Radius * maxScale * ChipSpacing;

			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
                    // mspacing shifts shortened rows sideways, in grid units. Example with 5
                    // colors and width 4: row 0 holds columns 0 to 2, shifted by 0.5 to 0.5, 1.5
                    // and 2.5, centred on 1.5 like a full row.
                    float mspacing = 0.0f;

                    bool workaround = false;
                    switch (maxColor)
                    {
                        case 5:
                            if ((y == 0 || y == 2) && x == 3)
                                workaround = true;
                            else if (y == 0 || y == 2)
                                mspacing = 0.5f;
                            break;
                        case 7:
                            if (y == 0 && (x == 3 || x == 4 || x == 5))
                                workaround = true;
                            else if (y == 0)
                                mspacing = MissionSpacing;
                            break;
                        default:
                            mspacing = 0.0f;
                            workaround = false;
                            break;
                    }

                    if (workaround)
                        continue;

                    // Offsets by half the grid so the board is centred on the origin, then scales
                    // grid units to world units. Example: width 4 puts column 0 at -1.5 and column
                    // 3 at 1.5 before scaling.
                    Vector3 position = new Vector3((width - 1) * -0.5f, (height - 1) * -0.5f, 0);
                    position += new Vector3(x + mspacing, y, 0);
                    position *= spacing;

                    boardPositionMatrices[x, y] = Matrix.CreateTranslation(position);
				}
			}

			if (currentPictureSet != null)
			{
				currentPictureSet.Load();
			}

            // The background billboard is registered as a game component, and UnloadContent
            // removes it again.
            billboard = new Billboard(Transformer.Instance, "Textures/BillboardBackg");
            billboard.Visible = false;
            billboard.BillboardCamera = camera;
            billboard.PositionZX = 320;
            billboard.Alpha = 0;
            
            billboard.ZoomX = 1.0f;
            billboard.ZoomY = 1.0f;
            billboard.TexFaktor = 5;
            
            Transformer.Instance.Components.Add(billboard);

			AI.ForgetAll();
			lightingEffect.LoadContent();

            LoadMission(currentMission);
		}

        /// <summary>
        /// Rebuilds the row of mission chips for one mission, with one chip per requested unit of
        /// each color, laid out left to right in color order. The model is loaded again on each
        /// call.
        /// </summary>
        public void LoadMission(int missionNumber)
        {
            missionChipModel = Transformer.Instance.Content.Load<Model>("Models/Missionchip");
            missionChipTransforms = new Matrix[missionChipModel.Bones.Count];
            missionChipModel.CopyAbsoluteBoneTransformsTo(missionChipTransforms);

            missionChipTransforms[0].M11 *= MissionScale;
            missionChipTransforms[0].M22 *= MissionScale;
            missionChipTransforms[0].M33 *= MissionScale;

            float maxScale = Math.Max(missionChipTransforms[0].M11, missionChipTransforms[0].M22);
            float spacing = missionChipModel.Meshes[0].BoundingSphere.Radius * maxScale * MissionSpacing;

            // Old mission chips are dropped before the null check, so a mission number with no
            // entry leaves an empty row.
            missionChips.Clear();
         
            missionLayout = new MissionChip[20];
            if (missionSet[missionNumber] == null)
                return;
            
            // Vertical position of the mission row in grid units before scaling; it is set per
            // board height.
            float zeilenAbstand = 5.0f;

            if (height == 3)
                zeilenAbstand = 3.8f;
            if (height == 6)
                zeilenAbstand = 7.3f;

            for (int i = 0; i < maxColor; i++)
            {
                if (missionSet[missionNumber].Color[i] != 0)
                {
                    for (int j = 0; j < missionSet[missionNumber].Color[i]; j++)
                    {
                        MissionChip MisChip = new MissionChip(i, 1);
                        missionChips.Add(MisChip);

                        // Centres the row around x = 0. Example: with ColorSum 3 the chips land at
                        // -1, 0 and 1 times spacing. The running index must stay below 20 to fit
                        // missionPositionMatrices.
                        Vector3 position = new Vector3((missionSet[missionNumber].ColorSum - 1) * -0.5f, zeilenAbstand, 0);
                        position += new Vector3(missionChips.Count - 1, 0, 0);
                        position *= spacing;

                        missionPositionMatrices[missionChips.Count - 1, 0] = Matrix.CreateTranslation(position);

                        // Same texture-strip slicing as the board chips.
                        float texCoordScaleX;
                        if (OptionMemory.MaxDesignColor > maxColor)
                            texCoordScaleX = 1 / (float)OptionMemory.MaxDesignColor;
                        else
                            texCoordScaleX = 1 / (float)maxColor;
                        
                        Vector2 texCoordScale = new Vector2(texCoordScaleX, 1);
                        MisChip.TexCoordScale = texCoordScale;
                        MisChip.TexCoordTranslationFront = new Vector2(MisChip.FrontColor * texCoordScaleX,
                                                                                 0);
                        MisChip.TexCoordTranslationBack = new Vector2(MisChip.BackColor * texCoordScaleX,
                                                                                 0);

                        missionLayout[missionChips.Count - 1] = MisChip;
                    }
                }
            }
        }

		/// <summary>
		/// Also removes the billboard component added by LoadContent.
		/// </summary>
		public void UnloadContent()
		{
			if (currentPictureSet != null)
			{
				currentPictureSet.Unload();
			}
			Transformer.Instance.Components.Remove(billboard);
		}

        /// <summary>
        /// Counts how many chips show each color on top and subtracts what the current mission asks
        /// for. Example: the mission wants 2 of color 1 and 3 chips show color 1, so diffVector[1]
        /// is 1. The color count n comes from mission 1, and chipVector is indexed directly by each
        /// chip's FrontColor.
        /// </summary>
        public void DiffVektor()
        {
            int n = missionSet[1].MissionColors;

            int[] chipVector = new int[n];
            int[] diffMissionVector = new int[n];
            diffVector = new int[n];
            
            for (int i = 0; i < n; i++)
            {
                chipVector[i] = 0;
            }

            foreach (Chip chip in chips)
            {
                chipVector[chip.FrontColor] = chipVector[chip.FrontColor] + 1;
            }

            for (int i=0; i< n; i++)
            {
                // With no current mission, the demand stays 0, so every diff is 0.
                if (currentMission != 0)
                {
                    diffMissionVector[i] = missionSet[currentMission].Color[i];
                }
                if (diffMissionVector[i] == 0)
                    diffVector[i] = 0;
                else
                    diffVector[i] = chipVector[i] - diffMissionVector[i];
            }

            // AI receives the mission demand itself, not the difference.
            AI.missionColorVector = diffMissionVector;
        }

        /// <summary>
        /// Returns the absolute value of the signed total, so surpluses and shortages cancel: +1 on
        /// one color and -1 on another gives 0.
        /// </summary>
        public int SumDiffVektor()
        {
            int n = missionSet[1].MissionColors;

            int summandDiffVektor = 0;
            DiffVektor();

            for (int i = 0; i < n; i++)
            {
                if (diffVector[i] != 0)
                    summandDiffVektor = summandDiffVektor + diffVector[i];
            }

            return Math.Abs(summandDiffVektor);
        }

        /// <summary>
        /// Sums the magnitude of each color's difference. The result is 0 only when every requested
        /// color count matches exactly, and PlayerChange treats that as the mission being solved.
        /// </summary>
        public int AbsDiffVektor()
        {
            int n = missionSet[1].MissionColors;

            int summandDiffVektor = 0;

            DiffVektor();

            for (int i = 0; i < n; i++)
            {
                if (diffVector[i] != 0)
                    summandDiffVektor = summandDiffVektor + Math.Abs(diffVector[i]);
            }

            return summandDiffVektor;
        }

        /// <summary>
        /// Reads the finished flag of the current player, not whether the shown mission is met.
        /// </summary>
        public bool IsMissionSetSolved()
        {
            return players[currentPlayer].HasFinished;
        }

        public void ResetFlipped()
        {
            foreach (Chip chip in chips)
            {
                chip.Flipped = false;
            }
        }

        /// <summary>
        /// This and the two color vectors read the board in the order given by AI.XCalculator and
        /// AI.YCalculator, with one entry per chip index.
        /// </summary>
        public bool[] FlippedVector()
        {
            bool[] flippedVector = new bool[chipComplement];

            for (int i = 0; i < chipComplement; i++)
            {
                int x = AI.XCalculator(i);
                int y = AI.YCalculator(i);

                // Any failure, including a null cell, is logged and rethrown as
                // ArgumentOutOfRangeException carrying the coordinates and index.
                try
                {
                    flippedVector[i] = layout[x, y].Flipped;
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0} First exception caught.", e); 
                    throw new ArgumentOutOfRangeException("FlippedVector(): x= " + x + " y=" + y + " index=" + i + "chipComplement= "+ chipComplement); 
                }
        
            }

            return flippedVector;
        }

        public int[] FrontColorVector()
        {
            int[] frontColorVector = new int[chipComplement];

            for (int i = 0; i < chipComplement; i++)
            {
                int x = AI.XCalculator(i);
                int y = AI.YCalculator(i);

                frontColorVector[i] = layout[x, y].FrontColor;
            }

            return frontColorVector;
        }

        public int[] BackColorVector()
        {
            int[] backColorVector = new int[chipComplement];

            for (int i = 0; i < chipComplement; i++)
            {
                int x = AI.XCalculator(i);
                int y = AI.YCalculator(i);

                backColorVector[i] = layout[x, y].BackColor;
            }

            return backColorVector;
        }

		/// <summary>
		/// Slides each chip between the picked cell and the gap one step toward the gap, leaving
		/// the gap at the picked cell. Only a cell in the gap's row or column counts; the gap
		/// itself or a diagonal cell does nothing.
		/// </summary>
		public void Shift(int fromX, int fromY)
		{
			if (IsShifting)
			{
				return;
			}

			shiftX = Math.Sign(emptyX - fromX);
			shiftY = Math.Sign(emptyY - fromY);

			if (Math.Abs(shiftX) + Math.Abs(shiftY) == 1)
			{
				currentShiftTime = 0.0f;

				Audio.Play("Shift Chip");
				
				// Walks from the gap back to the picked cell. Example: gap (3,0), pick (1,0),
				// shiftX 1: the chip at 2 moves to 3, then the chip at 1 moves to 2, and the gap
				// ends at (1,0).
				while (emptyX != fromX || emptyY != fromY)
				{	
					int x = emptyX - shiftX;
					int y = emptyY - shiftY;

					Chip shiftChip = layout[x, y];
					layout[emptyX, emptyY] = shiftChip;
					// Recorded so that Draw animates it until Update clears the list.
					shiftingChips.Add(shiftChip);

					emptyX = x;
					emptyY = y;
				}

				layout[fromX, fromY] = null;
			}
		}

        /// <summary>
        /// Ends a turn for the given player by counting a try and, if the board matches the shown
        /// mission, dealing that player a new mission. The parameter hides the field, so the field
        /// currentPlayer is left unchanged; the next player's index is returned instead.
        /// </summary>
        public int PlayerChange(int currentPlayer)
        {
            
            players[currentPlayer].AddTry();

            // On a solve, a new mission is dealt. If it is 0, none are left and the player is
            // marked finished; the solve is counted either way.
            if (AbsDiffVektor() == 0)
            {
                players[currentPlayer].PlayerMission = missionHead.NextMission();
                if (players[currentPlayer].PlayerMission == 0)
                    players[currentPlayer].HasFinished = true;
                players[currentPlayer].AddSolvedMissions();
            }

            Audio.Play("New Mission");

            // Cycles through 1..numberOfPlayer and skips player 0: after the last player, the
            // index drops to 0 and then increments to 1.
            if (currentPlayer == numberOfPlayer)
                currentPlayer = 0;
            currentPlayer++;

            // For a finished player, the previously shown mission stays loaded.
            if (players[currentPlayer].HasFinished)
                return currentPlayer;

            currentMission = players[currentPlayer].PlayerMission;
            // If the next player has no mission, the method returns 0.
            if (currentMission == 0)
                currentPlayer = 0;
            else
                LoadMission(currentMission);
            return currentPlayer;
        }

        /// <summary>
        /// Both statistic arrays are indexed by player number, and slot 0 stays 0.
        /// </summary>
        public int[] NumberTrials()
        {
            int[] number = new int[numberOfPlayer +1];

            for (int i = 1; i <= numberOfPlayer; i++)
            {
                number[i] = players[i].NumberTrials;
            }

            return number;
        }

        public int[] SolvedMissions()
        {
            int[] number = new int[numberOfPlayer+ 1];

            for (int i = 1; i <= numberOfPlayer; i++)
            {
                number[i] = players[i].SolvedMissions;
            }

            return number;
        }


		public void Update(GameTime gameTime)
		{
			camera.Update(gameTime);
			lighting.Update(gameTime, camera);

			// Ends the shift animation once ShiftDuration (0.1 s) has passed, resetting the step
			// so Draw stops interpolating.
			if (IsShifting)
			{
				currentShiftTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

				if (currentShiftTime > ShiftDuration)
				{
					shiftingChips.Clear();
					shiftX = 0;
					shiftY = 0;
				}
			}

			foreach (Chip chip in chips)
			{
				chip.Update(gameTime);
			}

            foreach (MissionChip misChip in missionChips)
			{
                misChip.Update(gameTime);
			}

            billboardTime = gameTime;

            billboard.Alpha = alpha;
        }
		
		public void Draw()
		{
			// Shader positions are set before anything is drawn, and the billboard uses the time
			// saved by the last Update.
			lightingEffect.LightPos.SetValue(lighting.Position);
			lightingEffect.CameraPos.SetValue(camera.Position);
            
            billboard.Draw(billboardTime);

            DrawHelper.SetState();

			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					Chip chip = layout[x, y];

					if (chip != null)
					{
						Matrix matrix;

						// A moving chip is interpolated from its previous cell (current cell minus
						// the step) to its new cell by the fraction of ShiftDuration elapsed.
						if (shiftingChips.Contains(chip))
						{
							Matrix.Lerp(ref boardPositionMatrices[x - shiftX, y - shiftY], ref boardPositionMatrices[x, y],
								currentShiftTime / ShiftDuration, out matrix);
						}
						else
						{
							matrix = boardPositionMatrices[x, y];
						}

						chip.Draw(this, chipModel, matrix, chipTransforms);
					}
				}
			}

            if (currentMission != 0)
            {
                // Draws as many mission slots as the current mission's ColorSum, skipping empty
                // ones.
                for (int i = 0; i < missionSet[currentMission].ColorSum; i++)
                {
                    MissionChip misChip = missionLayout[i];
                    if (misChip != null)
                    {
                        Matrix matrix = missionPositionMatrices[i, 0];
                        misChip.Draw(this, missionChipModel, matrix, missionChipTransforms);
                    }
                }
            }
		}
	}
}
