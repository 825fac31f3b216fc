/*
 * Shows the end-of-game screen. 140 chips textured with the chosen mission design fall through a
 * 3D scene in front of a background billboard while text lists the result. LoadContent builds that
 * text once: for one player it records the score in a per-mission-set top-ten file and formats the
 * table, and for more players it builds medal lines whose colours merge on ties. Update moves the
 * camera, the lighting and the chips, recycling any chip that passes ResetZValue. Draw fades the
 * chips by depth and transition, then centres the text, scaled from a 1280 by 720 layout.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System.IO;
using System.Xml.Serialization;

namespace Transformer
{
    public class CompletedScreen : GameScreen
    {
        /// <summary>
        /// Pending storage-device selector begun by WriteTopTen. Both ReadTopTen and WriteTopTen
        /// wait on it, so ReadTopTen relies on WriteTopTen having run first, as LoadContent's order
        /// ensures.
        /// </summary>
        private IAsyncResult result;


        /// <summary>
        /// Ranks live at indexes 1 to 10 and index 0 is unused. Points count tries, so the table is
        /// kept ascending, with the fewest tries at rank 1.
        /// </summary>
        public struct TopTenContent
        {
            public string[] Names;
            public int[] Points;
        }
        public struct TopTen
        {
            public int Points;
        }


        Model chipModel;
        Matrix[] chipTransforms;
        const float chipScale = 2.0f;
        /// <summary>
        /// All chips are created once and reused through ResetFallingChips, so their number never
        /// changes.
        /// </summary>
        const int chipCount = 140;

        const float FadeOutStartZValue = -2000.0f;
        /// <summary>
        /// Chips deeper than this are recycled and the billboard is placed at this depth. Draw
        /// scales it by the transition to get the chips' fade range.
        /// </summary>
        public const float ResetZValue = -4000.0f;

        List<FallingChip> fallingChips;
        Texture2D textur;

        
        /// <summary>
        /// Ratios of the current viewport to a 1280 by 720 layout, recomputed each Draw; 1920 by
        /// 1080 gives 1.5 for both.
        /// </summary>
        float zoomX = 1f;
        float zoomY = 1f;

        Matrix projectionMatrix;
        Camera camera;
        Billboard billboard;     
        private Lighting lighting = new Lighting();
        private LightingEffect lightingEffect = new LightingEffect();

        // Info about Player 1
        string sPlayer1;
        string sMissions1;
        /// <summary>
        /// Indexes 1 to 10 hold the formatted rank lines, matching TopTenContent; index 0 stays
        /// unused.
        /// </summary>
        string[] sTopTen = new string[11];
        /// <summary>
        /// Draw stores each top-ten line's top-left screen position here.
        /// </summary>
        Vector2[] textPositionTopTen = new Vector2[11];

        // Info about Player 2
        string sPlayer2;
        string sMissions2;
        
        // Third Player
        string sPlayer3;
        string sMissions3;
        
        // Fourth Player
        string sPlayer4;
        string sMissions4;
        
        // Texts coulours
        string sWinner = "Winner";
        Color colorWinner = new Color(255, 216, 0);
        /// <summary>
        /// LoadContent overwrites these on ties, so a tied line takes the colour of the line above
        /// it.
        /// </summary>
        Color colorGold = new Color(239, 195, 7);
        Color colorSilver = new Color(145, 144, 147);
        Color colorBronze = new Color(145, 84, 47);
        Color colorBlack = new Color(10, 10, 10);
        /// <summary>
        /// Prefix of the medal line being built, reused for places two to four.
        /// </summary>
        string medailleHelper;


        public Camera Camera
        {
            get { return camera; }
        }
        public Texture2D Textur
        {
            get { return textur; }
        }

        public CompletedScreen()
        {
            Audio.Play("Missions Completed");

            // Chips are reset here, before LoadContent runs, so ResetFallingChips already reads
            // OptionMemory's colour counts at construction and each chip starts with its own
            // random texture cells.
            fallingChips = new List<FallingChip>();
            for (int i = 0; i < chipCount; i++)
            {
                FallingChip chip = new FallingChip();
                ResetFallingChips(chip);
                fallingChips.Add(chip);
            }
            TransitionOnTime = Transformer.TransitionTime;
            TransitionOffTime = System.TimeSpan.FromSeconds(0.75);
        }


        public override void LoadContent()
        {
            
            chipModel = Transformer.Instance.Content.Load<Model>("Models/Chip");
            // The texture is chosen by the current mission design number, so the chips show that
            // design's colours.
            textur = Transformer.Instance.Content.Load<Texture2D>("Pictures/" + OptionMemory.MissionDesign.ToString());
            chipTransforms = new Matrix[chipModel.Bones.Count];
            chipModel.CopyAbsoluteBoneTransformsTo(chipTransforms);
            // Overwrites only the diagonal of the root bone's absolute transform, giving x and y
            // scale 2 and z scale 0.1. Every mesh whose parent bone is 0 is drawn with this in
            // Draw.
            chipTransforms[0].M11 = chipScale;
            chipTransforms[0].M22 = chipScale;
            chipTransforms[0].M33 = 0.1f;

            billboard = new Billboard(Transformer.Instance, "Textures/BillboardBackg");
            // The billboard is kept hidden as a game component and drawn by this screen's Draw
            // before the chips instead, where its zoom is set again from the viewport.
            billboard.Visible = false;
            billboard.PositionZX = CompletedScreen.ResetZValue;
            billboard.ZoomX = 22.0f;
            billboard.ZoomY = 22.0f;
            billboard.TexFaktor = 9;
            Transformer.Instance.Components.Add(billboard);

            // The billboard gets this same camera, so it follows the view that the chips are drawn
            // from.
            camera = new Camera(400);
            // Tell the billboard about it
            billboard.BillboardCamera = camera;


            Viewport viewport = Transformer.Instance.GraphicsDevice.Viewport;
            float aspectRatio = (float)viewport.Width / viewport.Height;
            this.projectionMatrix = Matrix.CreatePerspectiveFieldOfView(
                                   MathHelper.PiOver4, // 45 degree angle
                                   aspectRatio,
                                   1, 6000);
                        
            //Schreibe Topten 
            if (OptionMemory.NumberPlayers == 1)
            {
                // WriteTopTen returns false only when the score is not better than rank 10. Both
                // outcomes report the same tries line and differ only in the heading.
                bool bTT = WriteTopTen(OptionMemory.MissionSet, OptionMemory.WinnerPoints, OptionMemory.GetPlayerName(OptionMemory.Winner));
                
                if (bTT == false)
                {
                    sPlayer1 = "Score for " + OptionMemory.GetPlayerName(OptionMemory.Winner) + ":";
                    sMissions1 = "Only " + OptionMemory.WinnerPoints.ToString() + 
                        " tries for Missionset " + OptionMemory.MissionSet.ToString();
                }

                if (bTT == true)
                {
                    sPlayer1 = "New Highscore for " + OptionMemory.GetPlayerName(OptionMemory.Winner) + ":";
                    sMissions1 = "Only " + OptionMemory.WinnerPoints.ToString() +
                        " tries for Missionset " + OptionMemory.MissionSet.ToString();
                }
 
                
                //Lese Topten für dieses Missionset
                CompletedScreen.TopTenContent readTT = ReadTopTen(OptionMemory.MissionSet);
                // Reads the table after WriteTopTen stored any new entry. Rank 1 is followed by
                // four spaces, ranks 2 to 9 by three and rank 10 by two; rank 10 with 57 tries and
                // the default name gives "10  57   Player". The loop expects readTT's arrays to
                // hold 11 entries.
                for (int i = 1; i < 11; i++)
                {
                    string gap = "   ";
                    if (i == 1)
                    {
                        gap = "    ";
                    }
                    if (i == 10)
                    {
                        gap = "  ";
                    }
                    sTopTen[i] = (i.ToString() +
                            gap + readTT.Points[i].ToString() + 
                            "   " + readTT.Names[i]);
                }
                // In one-player mode the heading reads Highscore instead of Winner.
                sWinner = "Highscore";
                
            }
            else
            {
                // Add Names and Points for more than 1 players
                sPlayer1 = "Gold: " + OptionMemory.GetPlayerName(OptionMemory.Winner);
                // Here WinnerPoints is shown as solved missions, while the one-player branch shows
                // it as tries.
                sMissions1 = "With " + OptionMemory.WinnerPoints.ToString() + " solved Missions";

                medailleHelper = "Silver: ";
                // A tie with the winner replaces the Silver prefix with And and gives this line
                // the gold colour.
                if (OptionMemory.SecondPoints == OptionMemory.WinnerPoints)
                {
                    medailleHelper = "And:  ";
                    colorSilver = colorGold;
                }

                sPlayer2 = medailleHelper+OptionMemory.GetPlayerName(OptionMemory.Second);
                sMissions2 = "With " + OptionMemory.SecondPoints.ToString() + " solved Missions";

                medailleHelper = "Bronze: ";
                // Ties chain: third place is compared with second and takes colorSilver, which may
                // already be gold, so scores of 5, 5 and 5 put all three lines in gold.
                if (OptionMemory.ThirdPoints == OptionMemory.SecondPoints)
                {
                    medailleHelper = "And:  ";
                    colorBronze = colorSilver;
                }

                sPlayer3 = medailleHelper + OptionMemory.GetPlayerName(OptionMemory.Third);
                sMissions3 = "With " + OptionMemory.ThirdPoints.ToString() + " solved Missions";

                medailleHelper = "Finaly: ";
                // Fourth place follows the same rule against third. Lines for third and fourth are
                // built even with fewer players, but Draw shows them only when NumberPlayers
                // exceeds 2 or 3.
                if (OptionMemory.FourthPoints == OptionMemory.ThirdPoints)
                {
                    medailleHelper = "And:  ";
                    colorBlack = colorBronze;
                }

                sPlayer4 = medailleHelper + OptionMemory.GetPlayerName(OptionMemory.Fourth);
                sMissions4 = "With " + OptionMemory.FourthPoints.ToString() + " solved Missions";

            }
            lightingEffect.LoadContent();
            
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            camera.Update(gameTime);
            lighting.Update(gameTime, camera);
            // The light sits on the Z axis, 100 units past the camera toward negative Z, so it
            // moves with the camera.
            lightingEffect.LightPos.SetValue(new Vector3(0, 0, camera.Position.Z - 100));
            lightingEffect.CameraPos.SetValue(camera.Position);

            foreach (FallingChip chip in fallingChips)
            {
                chip.Update(gameTime);

                // Past ResetZValue a chip is recycled with new texture cells instead of being
                // removed.
                if (chip.Position.Z < CompletedScreen.ResetZValue)
                {
                    ResetFallingChips(chip);
                }
            }
            
        }
        public override void HandleInput(InputState input)
        {
            // Mouse and Keyboard or Game pad cancel
            if (input.MenuCancel || input.MenuSelect)
            {
                // Cancel and select both leave; this screen exits before the main menu is added.
                ExitScreen();
                ScreenManager.AddScreen(new MainMenuScreen());
            }
            
        }

        /// <summary>
        /// Resets the position and orientation of the falling chip.
        /// We use this later to recycle our chips, rather than
        /// discarding ones we are done with and creating more.
        /// </summary>
        void ResetFallingChips(FallingChip chip)
        {
            // We pick random strata by using different parts of the line for
            // the front and back.
            int maxColor = OptionMemory.MaxColor;
            // Each face draws its cell on its own, so a chip's front and back can show different
            // colours.
            int posFront = RandomHelper.Next(0, maxColor);
            int posBack = RandomHelper.Next(0, maxColor);

            float zoom;

            // zoom is one over the larger of MaxDesignColor and MaxColor, the width of one cell in
            // texture coordinates. With MaxDesignColor 9 and MaxColor 6 it is 1/9, and cell 4
            // starts at u = 4/9, about 0.44.
            if (OptionMemory.MaxDesignColor>maxColor)
            {
                zoom = 1.0f / OptionMemory.MaxDesignColor;
            }
            else
            {
                zoom = 1.0f / maxColor;
            }

            
            Vector2 texCoordScale = new Vector2(zoom, 1f);

            chip.TexCoordScale = texCoordScale;
            chip.TexCoordTranslationFront = new Vector2(posFront * zoom, 0);
            chip.TexCoordTranslationBack = new Vector2(posBack * zoom, 0);


            
            chip.Reset();
        }


        public override void UnloadContent()
        {
            Transformer.Instance.Components.Remove(billboard);
            base.UnloadContent();
        }
        /// <summary>
        /// Starts the storage selector for player one, reads the current table and inserts the
        /// score if it ranks. It then waits for the selector and saves the whole table when a
        /// connected device was chosen. Returns true whenever the score qualified, saved or not.
        /// </summary>
        public bool WriteTopTen(int missionNumber, int points, string name)
        {
            result = Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null);

            // Lese altes TT
            TopTenContent TT = ReadTopTen(missionNumber);

            // Points are tries, so a score not below rank 10's does not enter the table and nothing
            // is written.
            if (points >= TT.Points[10])
            {
                return false;
            }
            
            // Finds the first rank whose tries exceed the new score, shifts that rank and those
            // below it down one, dropping rank 10, and inserts. With ranks holding 2, 4, 6 up to
            // 20 and a score of 5, rank 3 becomes 5, the 6 moves to rank 4 and the 20 falls off.
            for (int i=1; i<11;i++)
            {
                if (TT.Points[i]>points)
                {
                    // Alles rücken für Werte
                    if (i == 10)
                    {
                        TT.Points[i] = points;
                        TT.Names[i] = name;
                        break;
                    }
                    for (int j=10; j>i; j--)
                    {
                        TT.Points[j] = TT.Points[j - 1];
                        TT.Names[j] = TT.Names[j - 1];
                    }
                    TT.Points[i] = points;
                    TT.Names[i] = name;
                    break;
                }
            }

            // Blocks until the player picks a device or cancels; a cancel gives null and skips the
            // save.
            StorageDevice device = Guide.EndShowStorageDeviceSelector(result);

            // Schreibe Werte falls etwas gewählt wurde
            if (device != null)
            {
                if (device.IsConnected)
                {
                    StorageContainer container = device.OpenContainer("Transformer");
                    string Highscore = "tt" + missionNumber.ToString() + ".xml";
                    Highscore = Path.Combine(container.Path, Highscore);
                    
                    // FileMode.Create replaces any earlier file for this mission set with the full
                    // table.
                    FileStream fileStream = File.Open(Highscore, FileMode.Create);
                    XmlSerializer serializer = new XmlSerializer(typeof(TopTenContent));
                    serializer.Serialize(fileStream, TT);
                    fileStream.Close();
                    container.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the saved table for the mission set if its file exists; otherwise it builds,
        /// saves and returns a default table. With no connected device it returns the default table
        /// unsaved.
        /// </summary>
        public TopTenContent ReadTopTen(int missionNumber)
        {
            TopTenContent TT;
            TT = new TopTenContent();
            TT.Points = new int[11];
            TT.Names = new string[11];
            for (int i = 1; i < 11; i++)
            {
                // Defaults run from 101 at rank 1 to 110 at rank 10, ascending like real
                // entries, so any finish in fewer than 110 tries qualifies against an
                // untouched table.
                TT.Points[i] = 100 + i;
                TT.Names[i] = "Player";
            }
            
            // Waits on the selector begun in WriteTopTen through the shared result field.
            StorageDevice device = Guide.EndShowStorageDeviceSelector(result);
            
            XmlSerializer serializer = new XmlSerializer(typeof(TopTenContent));
           
            if (device != null)
            {
                if (device.IsConnected)
                {
                    StorageContainer container = device.OpenContainer("Transformer");
                    string Highscore = "tt" + missionNumber.ToString() + ".xml";
                    Highscore = Path.Combine(container.Path, Highscore);
                    
                    if (File.Exists(Highscore))
                    {
                        FileStream fileStreamShow = File.Open(Highscore, FileMode.Open, FileAccess.Read);

                        TT = (TopTenContent) serializer.Deserialize(fileStreamShow);

                        fileStreamShow.Close();
                        container.Dispose();
                        return TT;
                    }
                    
                    // Schreibe neustes Highscore
                    if (device != null)
                    {
                        if (device.IsConnected)
                        {
                            FileStream fileStreamWrite = File.Open(Highscore, FileMode.Create);
                            serializer.Serialize(fileStreamWrite, TT);
                            fileStreamWrite.Close();
                            container.Dispose();
                        }
                    }
                    return TT;
                }
            }
                return TT;
        }
        
        public override void Draw(GameTime gameTime)
        {
            if (camera == null)
            {
                return;
            }

            // The fade range moves with the transition: TransitionPosition 0 gives -4000, 0.5
            // gives -2000 and 1 gives 0.
            float startZoomZ = CompletedScreen.ResetZValue * (1f - TransitionPosition);
            
            billboard.Alpha = (1.0f - TransitionPosition);
            bool textureSet = false;

            DrawHelper.SetState();

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            zoomX = spriteBatch.GraphicsDevice.Viewport.Width / 1280f;
            zoomY = spriteBatch.GraphicsDevice.Viewport.Height / 720f;
            float zoom;

            billboard.ZoomX = 2.8f * zoomX;
            billboard.ZoomY = 2.8f * zoomY;
           
            billboard.Draw(gameTime);

            foreach (FallingChip chip in fallingChips)
            {
                lightingEffect.GlowScale.SetValue(.2f);
                float fadeOutStartZValue = startZoomZ + 2000f;
                float colorOverride = 1f;
                // Chips more than 100 units beyond the fade start darken linearly toward 0 at
                // startZoomZ. When the screen is fully on, the fade starts at -2000 and ends at
                // -4000. A chip at -3000 gets 1 minus (-1000 / -2000), which is 0.5, while one at
                // -2050 keeps 1.
                if(chip.Position.Z + 100f < fadeOutStartZValue)
                {
                    colorOverride = 1f -  (chip.Position.Z - fadeOutStartZValue) / (startZoomZ - fadeOutStartZValue);
                }
                
                lightingEffect.ColorOverride.SetValue(colorOverride);
                lightingEffect.TexCoordScale.SetValue(chip.TexCoordScale);
                foreach (ModelMesh mesh in chipModel.Meshes)
                {
                    // Compute the world view projection matrix on the CPU for this mesh.
                    Matrix world = chipTransforms[mesh.ParentBone.Index] * chip.WorldTransform;
                    Matrix worldView = world * camera.ViewMatrix;
                    Matrix worldViewProjection = worldView * camera.ProjectionMatrix;
                    lightingEffect.World.SetValue(world);
                    lightingEffect.WorldView.SetValue(worldView);
                    lightingEffect.WorldViewProjection.SetValue(worldViewProjection);

                    // Set material parameters.
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        // Extract any material that we encoded into the mesh's tag.			
                        string tag = part.Tag as string;
                        // Front and Back parts get the chip's own texture offsets; any other tag
                        // draws untextured. A part without a string tag keeps the texture state of
                        // the part before it.
                        if (tag != null)
                        {
                            switch (tag)
                            {
                                case "Front":
                                    lightingEffect.TexCoordTranslation.SetValue(chip.TexCoordTranslationFront);
                                    lightingEffect.DiffuseTexture.SetValue(textur);
                                    textureSet = true;
                                    break;
                                case "Back":
                                    lightingEffect.TexCoordTranslation.SetValue(chip.TexCoordTranslationBack);
                                    lightingEffect.DiffuseTexture.SetValue(textur);
                                    textureSet = true;
                                    break;
                                default:
                                    lightingEffect.DiffuseTexture.SetValue(null);
                                    textureSet = false;
                                    break;
                            }
                        }
                        if (textureSet)
                        {
                            lightingEffect.Effect.CurrentTechnique = lightingEffect.SingleTextureTechnique;
                        }
                        else
                        {
                            lightingEffect.Effect.CurrentTechnique = lightingEffect.NoTextureTechnique;
                        }

                        // Draw the effect.
                        lightingEffect.Effect.Begin();
                        // The passes run inside Effect.Begin and End, as DrawMeshPart requires.
                        DrawHelper.DrawMeshPart(mesh, part, lightingEffect.Effect);
                        lightingEffect.Effect.End();
                    }
                }
            }
            // Disable fog
            RenderState renderState = lightingEffect.Effect.GraphicsDevice.RenderState;
            // Turned off after the chips so the sprite text that follows is drawn without fog.
            renderState.FogEnable = false;
                
            SpriteFont fontSmall = ScreenManager.Font;
            SpriteFont font = ScreenManager.FontBig;
            // The smaller ratio scales the text uniformly so it fits both ways; 1920 by 1200 gives
            // 1.5 and about 1.67, so 1.5.
            zoom = zoomX;
            if (zoomY < zoomX)
            {
                zoom = zoomY;
            }
            
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 winnerSize = new Vector2(0, 0);
            Vector2 playerSize = new Vector2(0, 0);  // Textgröße sPlayer1
            Vector2 missionSize = new Vector2(0, 0); // Textgröße sMissions1
            Vector2 secondSize = new Vector2(0, 0);  // Textgröße sPlayer2
            Vector2 missionSizeTwo = new Vector2(0, 0); // Textgröße sMissions2
            Vector2 thirdSize = new Vector2(0, 0);  // Textgröße sPlayer3
            Vector2 missionSizeThree = new Vector2(0, 0); // Textgröße sMissions3
            Vector2 fourthSize = new Vector2(0, 0); // SPlayer 4
            Vector2 missionSizeFour = new Vector2(0, 0); // Textgröße sMissions4

            float yZ = 40f * zoomY;
            winnerSize.Y = 50f * zoomY;
            if (OptionMemory.NumberPlayers == 1)
            {
                winnerSize = font.MeasureString(sWinner) * zoom;
                // Subtracting the scaled text size from the viewport and halving it gives the left
                // edge that centres the line; the Y part is then replaced by a fixed row.
                winnerSize = (viewportSize - winnerSize)/2f;
                winnerSize.Y = 50 * zoomY;

                playerSize = fontSmall.MeasureString(sPlayer1) * zoom;
                playerSize = (viewportSize - playerSize) / 2f;
                // Rows are multiples of yZ (40 times zoomY) below the heading at 50 times zoomY.
                // At 720 pixels high the player line sits at 170, the missions line at 210, rank 1
                // at 290 and rank 10 at 650.
                playerSize.Y = winnerSize.Y + 3f * yZ;

                missionSize = fontSmall.MeasureString(sMissions1) * zoom;
                missionSize = (viewportSize - missionSize) / 2f;
                missionSize.Y = winnerSize.Y + 4f * yZ;

                for (int i = 1; i < 11; i++)
		        {
			        textPositionTopTen[i] = fontSmall.MeasureString(sTopTen[i]) * zoom;
			        textPositionTopTen[i] = (viewportSize - textPositionTopTen[i])/2f;
                    // All top-ten lines share one left edge, 150 times zoom left of centre, so
                    // their rank columns start together instead of each line being centred.
                    textPositionTopTen[i].X = viewportSize.X / 2 - 150*zoom;
                    textPositionTopTen[i].Y = winnerSize.Y + (5 + i) * yZ;
		        }
            }
            else
            {
                winnerSize = font.MeasureString(sWinner) * zoom;
                winnerSize = (viewportSize - winnerSize) / 2f;
                winnerSize.Y = 50 * zoomY;

                playerSize = fontSmall.MeasureString(sPlayer1) * zoom;
                playerSize = (viewportSize - playerSize) / 2f;
                playerSize.Y = winnerSize.Y + 3f * yZ;

                missionSize = fontSmall.MeasureString(sMissions1) * zoom;
                missionSize = (viewportSize - missionSize) / 2f;
                missionSize.Y = winnerSize.Y + 4f * yZ;

                secondSize = fontSmall.MeasureString(sPlayer2) * zoom;
                secondSize = (viewportSize - secondSize) / 2f;
                // Each player's two lines are followed by one blank row; at 720 pixels high the
                // second player's name sits at 290.
                secondSize.Y = winnerSize.Y + 6f * yZ;

                missionSizeTwo = fontSmall.MeasureString(sMissions2) * zoom;
                missionSizeTwo = (viewportSize - missionSizeTwo) / 2f;
                missionSizeTwo.Y = winnerSize.Y + 7f * yZ;

                thirdSize = fontSmall.MeasureString(sPlayer3) * zoom;
                thirdSize = (viewportSize - thirdSize ) / 2f;
                thirdSize.Y = winnerSize.Y + 9f * yZ;

                missionSizeThree = fontSmall.MeasureString(sMissions3) * zoom;
                missionSizeThree = (viewportSize - missionSizeThree) / 2f;
                missionSizeThree.Y = winnerSize.Y + 10f * yZ;

                fourthSize = fontSmall.MeasureString(sPlayer4) * zoom;
                fourthSize = (viewportSize - fourthSize) / 2f;
                fourthSize.Y = winnerSize.Y + 12f * yZ;

                missionSizeFour = fontSmall.MeasureString(sMissions4) * zoom;
                missionSizeFour = (viewportSize - missionSizeFour) / 2f;
                missionSizeFour.Y = winnerSize.Y + 13f * yZ;
            }
            spriteBatch.Begin();
            if (OptionMemory.NumberPlayers == 1)
            {
                spriteBatch.DrawString(font, sWinner, 
                    winnerSize, colorWinner,
                    0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                // Texte für Player 1
                spriteBatch.DrawString(fontSmall, sPlayer1, 
                    playerSize, colorGold,
                    0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                spriteBatch.DrawString(fontSmall, sMissions1, 
                    missionSize, colorGold,
                    0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                for (int i = 1; i < 11; i++)
		        {
			        spriteBatch.DrawString(fontSmall, sTopTen[i], 
						    textPositionTopTen[i], colorGold,
						    0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
		        }
            }
            else
            {
                spriteBatch.DrawString(font, sWinner,
                    winnerSize, colorWinner,
                    0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                // Player 1
                spriteBatch.DrawString(fontSmall, sPlayer1, 
                    playerSize, colorGold,
                    0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                spriteBatch.DrawString(fontSmall, sMissions1, 
                    missionSize, colorGold,
                    0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                // Player 2
                spriteBatch.DrawString(fontSmall, sPlayer2, 
                    secondSize, colorSilver,
                    0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                spriteBatch.DrawString(fontSmall, sMissions2, 
                    missionSizeTwo, colorSilver,
                    0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                // Player 3
                if (OptionMemory.NumberPlayers > 2)
                {
                    spriteBatch.DrawString(fontSmall, sPlayer3, 
                        thirdSize, colorBronze,
                        0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                    spriteBatch.DrawString(fontSmall, sMissions3, 
                        missionSizeThree, colorBronze,
                        0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                }
                // Player 4
                if (OptionMemory.NumberPlayers > 3)
                {
                    spriteBatch.DrawString(fontSmall, sPlayer4, 
                        fourthSize, colorBlack,
                        0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                    spriteBatch.DrawString(fontSmall, sMissions4, 
                        missionSizeFour, colorBlack,
                        0, Vector2.Zero, zoom, SpriteEffects.None, 0.1f);
                }
            }
            spriteBatch.End();
        }
        static readonly Matrix viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, 150),
                                                               Vector3.Zero, Vector3.UnitY);
    }
}
