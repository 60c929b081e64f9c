/*
 * Drives the side panel's bubble display as a table-driven state machine. Its states are private
 * parameterless methods, and each one pushes a fixed set of property values and a BindBubbleTo
 * call onto SiCSidePanelManager.Instance. transitionTable maps every state to the events it reacts
 * to and the state each event leads to. DoTransition is the single entry point: it looks up the
 * current state in actualState, moves to the mapped target if there is one, and runs that state's
 * method. An event the state does not list leaves the state unchanged but still re-runs its
 * method. All state is static, so there is one machine per process, and the static constructor
 * starts it in NoBubble after the table initializer has run.
 */
using System.Collections.Generic;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.SidePanel.Manager
{
    public static class SiCSidePanelStateMachine
    {
        #region Private Static Fields

        /// <summary>
        /// Outer key is the current state, inner key the event, inner value the next state. Keys
        /// are delegates built from method groups, and delegate equality compares the target
        /// method, so a StateDelegate taken from an inner dictionary finds its own row here. Each
        /// of the ten states used as a target also has its own row. Example trace: in ToolAid,
        /// GroupButtonClicked leads to ToolListOverToolAid, MouseLeave then leads to ToolAidMini,
        /// and MouseEnterBubble returns to ToolAid. Every row except RestorationMode sends
        /// RestorationModeBubbleFilled to RestorationMode, which leaves only on
        /// RestorationModeBubbleCleared.
        /// </summary>
        private static readonly Dictionary<StateDelegate, Dictionary<SiESidePanelStateTransitions, StateDelegate>> transitionTable =
        new Dictionary<StateDelegate, Dictionary<SiESidePanelStateTransitions, StateDelegate>>()
        {
            // ==================================================================== NoBubble
            {
                NoBubble
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    { SiESidePanelStateTransitions.BagelGroupButtonClicked, BagelTools }
                    ,
                    { SiESidePanelStateTransitions.BagelGroupButtonClickedWithoutBagelTools, ToolAid }
                    ,
                    { SiESidePanelStateTransitions.GroupButtonClicked, ToolList }
                    ,
                    { SiESidePanelStateTransitions.ToolAidListFilled, ToolAidMini }
                    ,
                    { SiESidePanelStateTransitions.RestorationModeBubbleFilled, RestorationMode }
                }
            }
            ,
            // ==================================================================== BagelTools
            {
                BagelTools
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    { SiESidePanelStateTransitions.MouseLeave, NoBubble },
                    { SiESidePanelStateTransitions.BagelGroupButtonClicked, NoBubble },
                    {
                        SiESidePanelStateTransitions.BagelGroupButtonClickedWithoutBagelTools
                        , ToolAid
                    }
                    ,
                    { SiESidePanelStateTransitions.ActiveGroupButtonClicked, NoBubble },
                    { SiESidePanelStateTransitions.GroupButtonClicked, ToolList },
                    { SiESidePanelStateTransitions.ToolClicked, ToolAid },
                    { SiESidePanelStateTransitions.BubbleListCleared, NoBubble },
                    { SiESidePanelStateTransitions.RestorationModeBubbleFilled, RestorationMode },
                    { SiESidePanelStateTransitions.ToolAidListFilled, ToolAid }
                }
            }
            ,
            // ==================================================================== ToolAid
            {
                ToolAid
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    {
                        SiESidePanelStateTransitions.BagelGroupButtonClicked
                        , BagelToolsOverToolAid
                    }
                    ,
                    {
                        SiESidePanelStateTransitions.ActiveGroupButtonClicked
                        , BagelToolsOverToolAid
                    }
                    ,
                    {
                        SiESidePanelStateTransitions.GroupButtonClicked
                        , ToolListOverToolAid
                    }
                    ,
                    { SiESidePanelStateTransitions.MouseLeaveBubble, ToolAidMini },
                    { SiESidePanelStateTransitions.ToolClosed, NoBubble },
                    { SiESidePanelStateTransitions.ToolAidListCleared, NoBubble },
                    { SiESidePanelStateTransitions.RestorationModeBubbleFilled, RestorationMode }
                }
            }
            ,
            // ==================================================================== ToolAidMini
            {
                ToolAidMini
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    {
                        SiESidePanelStateTransitions.BagelGroupButtonClicked
                        , BagelToolsOverToolAid
                    }
                    ,
                    { SiESidePanelStateTransitions.MouseEnterBubble, ToolAid },
                    {
                        SiESidePanelStateTransitions.GroupButtonClicked
                        , ToolListOverToolAid
                    },
                    {
                        SiESidePanelStateTransitions.ActiveGroupButtonClicked
                        , BagelToolsOverToolAid
                    }
                    ,
                    { SiESidePanelStateTransitions.ToolAidListCleared, NoBubble },
                    { SiESidePanelStateTransitions.RestorationModeBubbleFilled, RestorationMode }
                }
            }
            ,
            // ==================================================================== ToolList
            {
                ToolList
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    { SiESidePanelStateTransitions.MouseLeave, NoBubble },
                    { SiESidePanelStateTransitions.GroupButtonClicked, ToolList },
                    { SiESidePanelStateTransitions.ActiveGroupButtonClicked, NoBubble },
                    { SiESidePanelStateTransitions.ToolClicked, ToolListDominant },
                    { SiESidePanelStateTransitions.BagelGroupButtonClicked, BagelTools },
                    {
                        SiESidePanelStateTransitions.BagelGroupButtonClickedWithoutBagelTools
                        , ToolAid
                    }
                    ,
                    { SiESidePanelStateTransitions.BubbleListCleared, NoBubble },
                    { SiESidePanelStateTransitions.RestorationModeBubbleFilled, RestorationMode }
                }
            }
            ,
            // ==================================================================== ToolListDominant
            {
                ToolListDominant
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    { SiESidePanelStateTransitions.MouseLeave, ToolListDominant },
                    { SiESidePanelStateTransitions.ActiveGroupButtonClicked, NoBubble },
                    { SiESidePanelStateTransitions.GroupButtonClicked, ToolList },
                    { SiESidePanelStateTransitions.BagelGroupButtonClicked, BagelTools },
                    {
                        SiESidePanelStateTransitions.BagelGroupButtonClickedWithoutBagelTools
                        , ToolAid
                    }
                    ,
                    { SiESidePanelStateTransitions.BubbleListCleared, NoBubble },
                    { SiESidePanelStateTransitions.RestorationModeBubbleFilled, RestorationMode },
                    { SiESidePanelStateTransitions.ToolAidListFilled, ToolAidMini }
                }
            }
            ,
            // ==================================================================== ToolListOverToolAid
            {
                ToolListOverToolAid
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    { SiESidePanelStateTransitions.MouseLeave, ToolAidMini },
                    { SiESidePanelStateTransitions.ActiveGroupButtonClicked, ToolAidMini },
                    { SiESidePanelStateTransitions.GroupButtonClicked, ToolListOverToolAid },
                    {
                        SiESidePanelStateTransitions.ToolClicked
                        , ToolListOverToolAidDominint
                    }
                    ,
                    { SiESidePanelStateTransitions.BagelGroupButtonClicked, ToolAidMini },
                    {
                        SiESidePanelStateTransitions.BagelGroupButtonClickedWithoutBagelTools
                        , ToolAid
                    }
                    ,
                    { SiESidePanelStateTransitions.BubbleListCleared, ToolAidMini },
                    { SiESidePanelStateTransitions.ToolAidListCleared, ToolList },
                    { SiESidePanelStateTransitions.RestorationModeBubbleFilled, RestorationMode }
                }
            }
            ,
            // ==================================================================== ToolListOverToolAidDominint
            {
                ToolListOverToolAidDominint
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    { SiESidePanelStateTransitions.ActiveGroupButtonClicked, ToolAidMini },
                    { SiESidePanelStateTransitions.GroupButtonClicked, ToolListOverToolAid },
                    { SiESidePanelStateTransitions.BagelGroupButtonClicked, ToolAidMini },
                    { SiESidePanelStateTransitions.BubbleListCleared, ToolAidMini },
                    { SiESidePanelStateTransitions.ToolAidListCleared, ToolListDominant },
                    { SiESidePanelStateTransitions.RestorationModeBubbleFilled, RestorationMode },
                    { SiESidePanelStateTransitions.ToolAidListFilled, ToolAidMini }
                }
            }
            ,
            // ==================================================================== BagelToolsOverToolAid
            {
                BagelToolsOverToolAid
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    { SiESidePanelStateTransitions.MouseLeave, ToolAidMini },
                    { SiESidePanelStateTransitions.BagelGroupButtonClicked, ToolAidMini },
                    { SiESidePanelStateTransitions.ActiveGroupButtonClicked, ToolAidMini },
                    { SiESidePanelStateTransitions.GroupButtonClicked, ToolListOverToolAid },
                    { SiESidePanelStateTransitions.BubbleListCleared, ToolAidMini },
                    { SiESidePanelStateTransitions.RestorationModeBubbleFilled, RestorationMode },
                    { SiESidePanelStateTransitions.ToolAidListCleared, BagelTools }
                }
            },
            // ==================================================================== RestorationMode
            {
                RestorationMode
                , new Dictionary<SiESidePanelStateTransitions, StateDelegate>
                {
                    {
                        SiESidePanelStateTransitions.RestorationModeBubbleCleared
                        , NoBubble
                    }
                    ,
                    { SiESidePanelStateTransitions.ToolClicked, RestorationMode }
                }
            }
        };

        /// <summary>
        /// Current state. It is both the method re-run on each transition and the key into
        /// transitionTable. It is only ever set to NoBubble or to a value taken from the table, so
        /// the outer lookup in DoTransition finds a row.
        /// </summary>
        private static StateDelegate actualState;
        #endregion Private Static Fields

        #region Static Constructor

        /// <summary>
        /// Runs on first use of the class, before the first DoTransition call does its own lookup.
        /// For example, a first DoTransition(GroupButtonClicked) first applies NoBubble, which
        /// hides the bubble, and then moves from NoBubble to ToolList and runs ToolList.
        /// </summary>
        static SiCSidePanelStateMachine()
        {
            actualState = NoBubble;
            actualState();
        }
        #endregion Static Constructor

        #region Private Static Methods

        /// <summary>
        /// Signature shared by every state method. The delegate itself is the state's identity, so
        /// a state carries no data beyond the properties its method sets on the manager.
        /// </summary>
        private delegate void StateDelegate();

        #endregion Private Static Methods

        #region Enums

        /// <summary>
        /// Events fed to DoTransition. Only values named in transitionTable can change the state.
        /// None, MouseEnter, SelectionChanged and SelectionCleared appear in no row, so passing
        /// them only re-runs the current state's method.
        /// </summary>
        public enum SiESidePanelStateTransitions
        {
            None = 0 //Will totally do nothing

            #region mouse transitions
            ,
            MouseEnter //When mouse enters SidePanel
            ,
            MouseLeave //When mouse exits SidePanel
            ,
            MouseEnterBubble //When mouse enters Bubble
            ,
            MouseLeaveBubble //When mouse exits Bubble
            #endregion mouse transitions

            #region button transitions
            ,
            ActiveGroupButtonClicked //When a group button is clicked that contains overlay tool aids(tools that belong to it)
            ,
            GroupButtonClicked //When a group button is clicked that hasn't overlay tools
            ,
            BagelGroupButtonClicked //When ouroboros button is clicked and contains Bagel Tools
            ,
            BagelGroupButtonClickedWithoutBagelTools // When ouroboros button is clicked and contains no bagel tools
            #endregion button transitions

            #region tool transitions
            ,
            ToolClicked //When the tool gets clicked
            ,
            /// <summary>
            /// Appears only in the ToolAid row, where it moves to NoBubble.
            /// </summary>
            ToolClosed
            #endregion tool transitions

            #region contents
            ,
            BubbleListCleared //When Bubble List is cleared
            ,
            ToolAidListFilled //When Tool aid list gets filled
            ,
            ToolAidListCleared //When Tool aid list gets cleared
            ,
            RestorationModeBubbleFilled //When Restoration Mode Bubble gets filled
            ,
            RestorationModeBubbleCleared //When Restoration Mode Bubble gets cleared
            ,
            SelectionChanged //When the tool aid admin selection changes and is not empty
            ,
            SelectionCleared //When the tool aid admin selection gets empty
            #endregion contents
        }

        #endregion Enums

        #region Static Methods

        #region "Api"

        /// <summary>
        /// Applies one event. If the current state's row lists it, the mapped state becomes current
        /// and its method runs; otherwise the current method runs again. Either way, the manager
        /// properties that the resulting state sets are reset to that state's values, overwriting
        /// anything set in between.
        /// </summary>
        public static void DoTransition(SiESidePanelStateTransitions transition)
        {
            // Always true given how actualState is assigned. If it were false, the call would do
            // nothing, not even re-run the current method.
            if (transitionTable.ContainsKey(actualState))
            {
                var actualStateTransitions = transitionTable[actualState];
                if (actualStateTransitions.ContainsKey(transition))
                {
                    // The state is switched before the action runs, so actualState already names
                    // the new state while the manager's properties change.
                    actualState = actualStateTransitions[transition];
                    actualState();
                }
                else
                {
                    // Handles an unlisted event by re-applying the current state. For example,
                    // MouseLeave is not listed for ToolAid, so ToolAid runs again: it clears
                    // TargetGroupButton, expands the tool aid and re-binds the bubble to ToolAid.
                    actualState();
                }
            }
        }
        #endregion "Api"

        #region "Action sets"

        private static void RestorationMode()
        {
            // Shows the bubble, clears both selection targets and binds to the restoration mode
            // button. IsToolAidCollapsed is left as the previous state set it.
            SiCSidePanelManager.Instance.IsBubbleVisible = true;
            SiCSidePanelManager.Instance.ClickedTargetItem = SiESelectionTarget.None;
            SiCSidePanelManager.Instance.TargetGroupButton = SiESelectionTarget.None;
            SiCSidePanelManager.Instance.BindBubbleTo(SiESelectionTarget.RestorationModeButton);
        }

        //Bubble UI
        private static void NoBubble()
        {
            // Hides the bubble and resets the collapse flag and both targets. The next state that
            // opens the bubble therefore starts with no clicked item and no target group button.
            SiCSidePanelManager.Instance.IsBubbleVisible = false;
            SiCSidePanelManager.Instance.IsToolAidCollapsed = false;
            SiCSidePanelManager.Instance.ClickedTargetItem = SiESelectionTarget.None;
            SiCSidePanelManager.Instance.TargetGroupButton = SiESelectionTarget.None;
        }

        /// <summary>
        /// Expands the tool aid and binds the bubble with the no-argument overload. Unlike
        /// ToolList, it does not set IsBubbleVisible, so visibility stays as earlier states or
        /// other code left it.
        /// </summary>
        private static void BagelTools()
        {
            SiCSidePanelManager.Instance.IsToolAidCollapsed = false;
            SiCSidePanelManager.Instance.BindBubbleTo();
        }

        /// <summary>
        /// Clears the target group button, ensures the tool aid is not collapsed and binds the
        /// bubble to SiESelectionTarget.ToolAid.
        /// </summary>
        private static void ToolAid()
        {
            SiCSidePanelManager.Instance.TargetGroupButton = SiESelectionTarget.None;
            SiCSidePanelManager.Instance.IsToolAidCollapsed = false;
            SiCSidePanelManager.Instance.BindBubbleTo(SiESelectionTarget.ToolAid);
        }

        /// <summary>
        /// Identical to ToolAid except that it collapses the tool aid. MouseLeaveBubble and
        /// MouseEnterBubble therefore switch between the two states only through this flag.
        /// </summary>
        private static void ToolAidMini()
        {
            SiCSidePanelManager.Instance.TargetGroupButton = SiESelectionTarget.None;
            SiCSidePanelManager.Instance.IsToolAidCollapsed = true;
            SiCSidePanelManager.Instance.BindBubbleTo(SiESelectionTarget.ToolAid);
        }

        /// <summary>
        /// The only no-argument BindBubbleTo action that also makes the bubble visible. It is
        /// entered on GroupButtonClicked from NoBubble, BagelTools, ToolList and ToolListDominant,
        /// and on ToolAidListCleared from ToolListOverToolAid.
        /// </summary>
        private static void ToolList()
        {
            SiCSidePanelManager.Instance.IsBubbleVisible = true;
            SiCSidePanelManager.Instance.IsToolAidCollapsed = false;
            SiCSidePanelManager.Instance.BindBubbleTo();
        }

        /// <summary>
        /// Same actions as BagelTools; only its row sets it apart. There, MouseLeave keeps
        /// ToolListDominant instead of moving to NoBubble as ToolList does, so after ToolClicked in
        /// ToolList the list stays up when the mouse leaves.
        /// </summary>
        private static void ToolListDominant()
        {
            SiCSidePanelManager.Instance.IsToolAidCollapsed = false;
            SiCSidePanelManager.Instance.BindBubbleTo();
        }

        /// <summary>
        /// Same body as ToolListDominant. Its row sends MouseLeave, BagelGroupButtonClicked and
        /// BubbleListCleared to ToolAidMini, so closing the list falls back to the collapsed tool
        /// aid rather than to NoBubble.
        /// </summary>
        private static void ToolListOverToolAid()
        {
            SiCSidePanelManager.Instance.IsToolAidCollapsed = false;
            SiCSidePanelManager.Instance.BindBubbleTo();
        }

        /// <summary>
        /// Same body again. Here ToolAidListCleared leads to BagelTools, while MouseLeave and the
        /// button clicks fall back to ToolAidMini.
        /// </summary>
        private static void BagelToolsOverToolAid()
        {
            SiCSidePanelManager.Instance.IsToolAidCollapsed = false;
            SiCSidePanelManager.Instance.BindBubbleTo();
        }

        /// <summary>
        /// Same body again. Unlike ToolListOverToolAid, its row has no MouseLeave entry, so leaving
        /// the panel re-runs this method and keeps the state. ToolAidListCleared leads to
        /// ToolListDominant.
        /// </summary>
        private static void ToolListOverToolAidDominint()
        {
            SiCSidePanelManager.Instance.IsToolAidCollapsed = false;
            SiCSidePanelManager.Instance.BindBubbleTo();
        }

        #endregion "Action sets"

        #endregion Static Methods
    }
}
