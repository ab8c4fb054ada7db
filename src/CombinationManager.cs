/*
 * Resolves the claims players make on a brick on offer and turns matching bricks in a hand into
 * scored combinations. The four-argument compose records each player's answer (Chow, Pung, Kong,
 * Out or Cancel) together with the hand positions it would use. Once three answers are in,
 * check_events grants the highest kind through an Accept method, which moves the bricks out of the
 * hand into a SimpleCombination, and then passes the turn. The two-argument compose lets a player
 * declare a kong or a win from their own hand, and finalizePlayerSets greedily sorts every
 * remaining hand into concealed groups. Winning checks run a recursive backtracking search,
 * ScanKong down to ScanChow, whose groups are kept per player in ScansResult. The Accept and Scan
 * methods read shared fields (activeBrick, concealedCombPlayerName, actingPlayer, the scan
 * results), so these must be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TheThreeDragons {
    // if there are multiple combinations avaliable, we cannot decide for the user which one to take
    // hence the user will have to choose one of them

    // this class handles the formation of combinations
    public class CombinationManager {
        /// <summary>
        /// Source of the current round, its player sets, the active brick and the players' winds;
        /// every use goes through game.getRound() at the moment it is needed.
        /// </summary>
        private Game game;
        /// <summary>
        /// Each responder's latest answer to the current brick; check_events decides once it holds
        /// three entries and then empties it.
        /// </summary>
        private Dictionary<String, String>       PlayerEvent; // name, event
        /// <summary>
        /// Hand positions each responder would use, kept highest first by AddEvent; null for a
        /// Cancel.
        /// </summary>
        private Dictionary<String, List<Int32>>  PlayerBricks;
        /// <summary>
        /// The brick being claimed or added to a combination; every Accept method adds it to the
        /// combination it builds, so it has to be set before they are called.
        /// </summary>
        private Brick                            activeBrick;
        /// <summary>
        /// Whose hand a concealed combination is built from; the Accept methods in concealed state
        /// return NoCombs while it is empty and reset it after they finish.
        /// </summary>
        private String concealedCombPlayerName = "";
        /// <summary>
        /// Groups found per player name, filled by finalizePlayerSets, the two-argument compose and
        /// the winning search, and read by the Accept methods in concealed state and by AcceptOut.
        /// </summary>
        private Dictionary<String, ScansResult>  nameScansResult;
        private Boolean                          composeFail = false; // after combination try(s) we can know weather it has succeeded or not
        /// <summary>
        /// Player an Accept method granted a combination to; check_events hands the turn to this
        /// name when it is not empty.
        /// </summary>
        private String                           ComposePlayer = "";
        /// <summary>
        /// Set by AcceptKong and the two-argument compose; passed to ChangeTurn together with
        /// ComposePlayer.
        /// </summary>
        private Boolean                          isKong = false;
        /// <summary>
        /// Player whose groups the Scan methods write into; they take no name, so compose sets this
        /// before checkOut starts the search.
        /// </summary>
        private String                           actingPlayer = "";
        /// <summary>
        /// Holds, per combination kind, the groups of hand positions a scan found. Each group
        /// starts with an anchor, the position of the brick taken out before its partners were
        /// looked up; the rest are the partners' positions in the list with the anchor gone, until
        /// Reform shifts them back.
        /// </summary>
        public class ScansResult {
            public ScansResult() {
                kongs = new List<List<Int32>>();
                pungs = new List<List<Int32>>();
                pairs = new List<List<Int32>>();
                chows = new List<List<Int32>>();
            }
            /// <summary>
            /// Turns each group's partner positions into positions in the list that still holds the
            /// anchor: a partner at or past the anchor slid down one place when the anchor was
            /// removed, so it moves up one. Example: anchor 1 with partners 1 and 2 becomes anchor
            /// 1 with partners 2 and 3. Calling it again would shift the same groups a second time.
            /// </summary>
            public void Reform() {
                Int32 anchor;
                foreach(List<Int32> item in kongs) {
                    anchor = item[0];
                    for(Int32 i = 1; i < item.Count; ++i) {
                        if(item[i] >= anchor) {
                            ++item[i];
                        }
                    }
                }
                foreach(List<Int32> item in pungs) {
                    anchor = item[0];
                    for(Int32 i = 1; i < item.Count; ++i) {
                        if(item[i] >= anchor) {
                            ++item[i];
                        }
                    }
                }
                foreach(List<Int32> item in pairs) {
                    anchor = item[0];
                    for(Int32 i = 1; i < item.Count; ++i) {
                        if(item[i] >= anchor) {
                            ++item[i];
                        }
                    }
                }
                foreach(List<Int32> item in chows) {
                    anchor = item[0];
                    for(Int32 i = 1; i < item.Count; ++i) {
                        if(item[i] >= anchor) {
                            ++item[i];
                        }
                    }
                }
            }
            /// <summary>
            /// checkOut calls this before each winning search so groups from an earlier search do
            /// not mix in.
            /// </summary>
            public void Clear() {
                kongs.Clear();
                pungs.Clear();
                pairs.Clear();
                chows.Clear();
            }
            /// <summary>
            /// Drops the given group from the chows. List&lt;Int32&gt; does not override Equals, so
            /// only the very list instance that was added matches, which is how the Scan methods
            /// undo their own entry. It returns right after Remove because changing the list
            /// further inside the foreach would throw.
            /// </summary>
            public void RemoveChow(List<Int32> chow) {
                if(chows == null) {
                    return;
                }
                foreach(List<Int32> item in chows) {
                    if(chow.Equals(item)) {
                        chows.Remove(item);
                        return;
                    }
                }
            }
            /// <summary>
            /// Undoes a pair group and empties the chows as well: the chow search runs beneath the
            /// pair search, so chows on record came from the branch being dropped.
            /// </summary>
            public void RemovePair(List<Int32> pair) {
                if(pairs == null) {
                    return;
                }
                foreach(List<Int32> item in pairs) {
                    if(pair.Equals(item)) {
                        pairs.Remove(item);
                        chows.Clear();
                        return;
                    }
                }
            }
            /// <summary>
            /// Undoes a pung group and, for the same reason, empties the pairs and chows found
            /// beneath it.
            /// </summary>
            public void RemovePung(List<Int32> pung) {
                if(pungs == null) {
                    return;
                }
                foreach(List<Int32> item in pungs) {
                    if(pung.Equals(item)) {
                        pungs.Remove(item);
                        pairs.Clear();
                        chows.Clear();
                        return;
                    }
                }
            }
            /// <summary>
            /// Undoes a kong group and empties every lower level, since pungs, pairs and chows are
            /// all searched after kongs.
            /// </summary>
            public void RemoveKong(List<Int32> kong) {
                if(kongs == null) {
                    return;
                }
                foreach(List<Int32> item in kongs) {
                    if(kong.Equals(item)) {
                        kongs.Remove(item);
                        pungs.Clear();
                        pairs.Clear();
                        chows.Clear();
                        return;
                    }
                }
            }
            public List<List<Int32>> Kongs {
                get { return kongs; }
                set { kongs = value; }
            }
            public List<List<Int32>> Pungs {
                get { return pungs; }
                set { pungs = value; }
            }
            public List<List<Int32>> Pairs {
                get { return pairs; }
                set { pairs = value; }
            }
            public List<List<Int32>> Chows {
                get { return chows; }
                set { chows = value; }
            }
            private List<List<Int32>> kongs;
            private List<List<Int32>> pungs;
            private List<List<Int32>> pairs;
            private List<List<Int32>> chows;
        }
        /// <summary>
        /// Reflects the last compose call: true when it found no usable bricks for the requested
        /// combination.
        /// </summary>
        public Boolean ComposeFail {
            get { return composeFail; }
            set { composeFail = value; }
        }
        /// <summary>
        /// True after a kong was granted; check_events resets it at its start and passes it to
        /// ChangeTurn.
        /// </summary>
        public Boolean IsKong {
            get { return isKong; }
            set { isKong = value; }
        }
        /// <summary>
        /// The tables start empty, so the first compose call begins a new claim cycle.
        /// </summary>
        public CombinationManager(Game _game) {
            game = _game;
            PlayerEvent = new Dictionary<String, String>();
            PlayerBricks = new Dictionary<String, List<Int32>>();
            nameScansResult = new Dictionary<String, ScansResult>();
        }
        /// <summary>
        /// Records one player's answer to the brick on offer and returns what check_events makes of
        /// it: Wait until three answers exist, otherwise the granted claim's description or
        /// NoCombs. A chow that fits several neighbour sets returns the options instead and records
        /// nothing, so the player must answer again through ComposeMultipleChow. Returns an empty
        /// string when there is no round or no set for the user.
        /// </summary>
        public String compose(String user, String type, Brick actBrick, Boolean turn) {
            // These flags describe only this call's outcome, so they are cleared first.
            IsMultipleChow = false;
            IsConcealed = false;
            // An empty answer table means a new claim cycle, so positions and groups left from the
            // previous brick are dropped.
            if(PlayerEvent.Count == 0) {
                nameScansResult.Clear();
                PlayerBricks.Clear();
            }
            // Later code indexes the dictionary by this name directly, so an entry is created up
            // front.
            if(!nameScansResult.Keys.Contains(user)) {
                nameScansResult.Add(user, new ScansResult());
            }
            // The winning search inside checkOut writes through actingPlayer, so it must name this
            // user before the switch runs.
            actingPlayer = user;
            activeBrick = actBrick;
            Round current = game.getRound();
            if(current != null) {
                PlayerSet playerSet = current.GetPlayerSet(user);
                if(playerSet != null) {
                    // A type string not handled below keeps this empty, non-null list and is
                    // recorded as that type with no positions, still counting as an answer.
                    List<Int32> usedBricksPositions = new List<Int32>();
                    switch(type) {
                        case "Chow":
                            // checkChow returns null unless turn is true, so a chow claim without
                            // the turn ends up as Cancel.
                            List<List<Int32>> chows = checkChow(playerSet, actBrick, turn);
                            if(chows == null) {
                                usedBricksPositions = null;
                            } else if(chows.Count == 0) {
                                usedBricksPositions = null;
                            } else if(chows.Count == 1) {
                                usedBricksPositions = chows[0];
                            } else {
                                // Several ways to chow: the options go back to the player and no
                                // answer is stored yet, so check_events cannot decide without this
                                // user.
                                IsMultipleChow = true;
                                return processMultipleChow(chows, user);
                            }
                            break;
                        case "Pung":
                            usedBricksPositions = checkPung(playerSet, actBrick, turn);
                            break;
                        case "Kong":
                            usedBricksPositions = checkKong(playerSet, actBrick, turn);
                            break;
                        case "Out":
                            // Returns every hand position when the hand plus this brick can be
                            // split completely into groups, null otherwise.
                            usedBricksPositions = checkOut(playerSet, actBrick, turn);
                            break;
                    }
                    // A failed check is still an answer: it is stored as Cancel so the count of
                    // three can be reached.
                    if(usedBricksPositions != null) {
                        AddEvent(user, type, usedBricksPositions);
                        composeFail = false;
                    } else {
                        AddEvent(user, "Cancel", null);
                        composeFail = true;
                    }
                    return check_events();
                }
            }
            return "";
        }
        /// <summary>
        /// Builds the option list for a multiple chow: each option is the active brick followed by
        /// the two hand bricks at its positions, joined with Separator.Inner, and options are
        /// joined with Separator.Normal. Example: options [0,2] and [2,1] give active, Inner,
        /// hand[0], Inner, hand[2], Normal, active, Inner, hand[2], Inner, hand[1]. The bricks are
        /// read from a copy of the player's set taken at call time.
        /// </summary>
        private String processMultipleChow(List<List<Int32>> chows, String playerName) {
            PlayerSet handCopy = game.getRound().GetPlayerSet(playerName).Copy("tmp", "tmp");
            String result = "";
            Int32 optionIndex = 0;
            foreach(List<Int32> chow in chows) {
                if(optionIndex == 0) {
                    result += activeBrick.ToString();
                } else {
                    result += Separator.Normal + activeBrick.ToString();
                }
                foreach(Int32 item in chow) {
                    result += Separator.Inner + handCopy.GameBricks.Bricks[item];
                }
                ++optionIndex;
            }
            return result;
        }
        /// <summary>
        /// Completes a chow after the player picked one option. Every picked brick whose ID matches
        /// a hand brick adds that hand position; with three picked bricks of which one is the brick
        /// on offer, which is not in the hand, exactly two matches mean the chow stands and it is
        /// recorded, anything else becomes Cancel. Like compose, it ends in check_events.
        /// </summary>
        public String ComposeMultipleChow(String name, List<Brick> bricks) {
            // Fewer than three bricks cannot describe a chow.
            if(bricks.Count < 3) {
                return "";
            }
            List<Int32> positions = new List<Int32>();
            PlayerSet playerSet = game.getRound().GetPlayerSet(name);
            foreach(Brick brick in bricks) {
                foreach(Brick item in playerSet.GameBricks.Bricks) {
                    if(brick.ID == item.ID) {
                        positions.Add(playerSet.GameBricks.Bricks.IndexOf(item));
                    }
                }
            }
            if(positions.Count == 2) {
                AddEvent(name, SimpleCombinationType.Chow, positions);
                ComposeFail = false;
            } else {
                AddEvent(name, "Cancel", null);
                ComposeFail = true;
            }
            return check_events();
        }
        /// <summary>
        /// Stores or replaces a player's answer, so a later answer from the same player overrides
        /// the earlier one within the cycle. The caller's list is sorted in place.
        /// </summary>
        public void AddEvent(String username, String EventType, List<Int32> usedBricksPositions) {
            if(!PlayerEvent.Keys.Contains(username)) {
                if(usedBricksPositions != null) {
                    // Positions are kept highest first so the Accept methods can RemoveAt them one
                    // after another without shifting those still to go. Example: [2,5,3] becomes
                    // [5,3,2]; removing 5 and then 3 leaves position 2 where it was.
                    usedBricksPositions.Sort();
                    usedBricksPositions.Reverse();
                }
                PlayerEvent.Add(username, EventType);
                PlayerBricks.Add(username, usedBricksPositions);
            } else {
                if(usedBricksPositions != null) {
                    usedBricksPositions.Sort();
                    usedBricksPositions.Reverse();
                }
                PlayerEvent[username] = EventType;
                PlayerBricks[username] = usedBricksPositions;
            }
        }
        /// <summary>
        /// Decides the claim once three answers exist; with fewer it returns Wait and changes
        /// nothing but the two reset fields.
        /// </summary>
        public String check_events() {
            // ComposePlayer and IsKong are set by the Accept methods during this call; clearing
            // them first keeps a grant from an earlier call from moving the turn again.
            ComposePlayer = "";
            IsKong = false;
            String output = "Wait";
            if(PlayerEvent.Count == 3) { // if eveyone gave their response:
                // Kinds are granted by priority Out, Kong, Pung, Chow; only the highest kind
                // present is tried, and within it the Accept method picks one player.
                if(PlayerEvent.Values.Contains("Out")) {
                    output = AcceptOut(CombinationState.Melded);
                } else if(PlayerEvent.Values.Contains(SimpleCombinationType.Kong)) {
                    output = AcceptKong(CombinationState.Melded);
                } else if(PlayerEvent.Values.Contains(SimpleCombinationType.Pung)) {
                    output = AcceptPung(CombinationState.Melded);
                } else if(PlayerEvent.Values.Contains(SimpleCombinationType.Chow)) {
                    output = AcceptChow(CombinationState.Melded);
                } else {
                    // Every answer was Cancel or some kind none of the branches above test for.
                    output = "NoCombs";
                }
                // The cycle is over whatever the outcome, so the answers are dropped before the
                // turn moves.
                PlayerEvent.Clear();
                PlayerBricks.Clear();
                // Either nobody claimed or the chosen Accept method returned NoCombs; the turn
                // then passes in the normal way.
                if(output.Equals("NoCombs")) {
                    game.getRound().ChangeTurn();
                }
                // A granted kong, pung or chow moves the turn to its claimer; AcceptOut sets no
                // ComposePlayer, so a win causes no turn change here.
                if(!ComposePlayer.Equals("")) {
                    game.getRound().ChangeTurn(ComposePlayer, IsKong);
                }
                // The brick on offer has been taken or passed over, so it is cleared here and in
                // the round.
                activeBrick = null;
                game.getRound().ActiveBrick.Brick = null;
                game.getRound().ActiveBrick.BrickOwner = "";
            }
            return output;
        }
        /// <summary>
        /// Turns what is left in every hand of the round into concealed combinations, one player at
        /// a time, resetting the shared claim state before and after so no groups or names carry
        /// over.
        /// </summary>
        public void finalizePlayerSets() {
            activeBrick = null;
            nameScansResult.Clear();
            concealedCombPlayerName = "";
            foreach(PlayerSet playerSet in game.getRound().PlayerSets) {
                finalizePlayerSets(playerSet);
            }
            // The per-player pass leaves its own name and groups behind, so they are cleared
            // again.
            concealedCombPlayerName = "";
            IsKong = false;
            composeFail = false;
            ComposePlayer = "";
            nameScansResult.Clear();
        }
        /// <summary>
        /// Greedy pass over one hand in four stages, kongs, pungs, pairs, then chows, each working
        /// on what the stage before left. A stage walks the hand on a scratch copy, takes each
        /// brick out, looks for its partners among the rest and keeps the group if found; then each
        /// group becomes a combination through the Accept method in concealed state and its bricks
        /// leave the real hand. There is no backtracking: the first group found for a brick is
        /// kept.
        /// </summary>
        public void finalizePlayerSets(PlayerSet playerSet) {
            String playerName = playerSet.PlayerName;
            // The Accept methods in concealed state read the player from this field.
            concealedCombPlayerName = playerName;
            List<Brick> usedForCombination= new List<Brick>();
            if(!nameScansResult.Keys.Contains(playerName)) {
                nameScansResult.Add(playerName, new ScansResult());
            }
            // check kongs
            if(playerSet.GameBricks.Bricks.Count > 1) {
                // Scratch copy: groups are cut from it so later bricks cannot reuse them, while
                // the real hand keeps every brick until the Accept calls below.
                PlayerSet WithoutKong = playerSet.Copy("tmp", "tmp");
                List<Int32> k;
                Int32 i = 0, pos = 0;
                Brick b;
                // A kong needs the taken-out brick plus three others, so the walk stops once three
                // or fewer bricks remain; i follows the real hand's order.
                while(WithoutKong.GameBricks.Bricks.Count > 3 && i < playerSet.GameBricks.Bricks.Count) {
                    b = playerSet.GameBricks.Bricks[i];
                    // Bricks already used in a group are gone from the copy and are skipped.
                    if(WithoutKong.GameBricks.Bricks.Contains(b)) {
                        pos = WithoutKong.GameBricks.Bricks.IndexOf(b);
                        WithoutKong.GameBricks.Bricks.RemoveAt(pos);
                        // The brick is out of the copy so it cannot match itself; partner
                        // positions come back relative to the shortened copy.
                        k = checkKong(WithoutKong, b, true);
                        if(k == null) {
                            // No kong: the brick goes back to its slot and the walk moves on.
                            WithoutKong.GameBricks.Bricks.Insert(pos, b);
                            ++i;
                        } else {
                            // On success i is not advanced; the next pass finds this brick gone
                            // from the copy and advances then.
                            usedForCombination.Add(b);
                            // Partners are cut highest position first so each RemoveAt leaves the
                            // lower ones valid.
                            k.Sort();
                            k.Reverse();
                            foreach(Int32 l in k) {
                                WithoutKong.GameBricks.Bricks.RemoveAt(l);
                            }
                            // Stored as anchor first, then partners, the layout Reform and
                            // AcceptKong expect.
                            k.Insert(0, pos);
                            nameScansResult[playerName].Kongs.Add(k);
                        }
                    } else {
                        ++i;
                    }
                }
                // Shifts partner positions back to a list that still holds the anchor. Groups are
                // applied in the order found and each removes from the real hand the same four
                // bricks it removed from the copy, so each group's positions match the real hand
                // at the moment its turn comes.
                nameScansResult[playerName].Reform();
                Int32 count = nameScansResult[playerName].Kongs.Count;
                // For each group AcceptKong takes the first recorded group, removes the three
                // partners from the real hand while the anchor still holds its slot, and adds the
                // anchor as the fourth brick; only then is the anchor removed by reference and the
                // group dropped, so the next group becomes first. Removing the anchor earlier
                // would shift the partner positions.
                for(i = 0; i < count; ++i) {
                    // usedForCombination holds one anchor per group of this stage, in the same
                    // order as the groups.
                    if(i < usedForCombination.Count) {
                        activeBrick = usedForCombination[i];
                        concealedCombPlayerName = playerName;
                        AcceptKong(CombinationState.Concealed);
                        playerSet.GameBricks.Bricks.Remove(activeBrick);
                        nameScansResult[playerName].Kongs.RemoveAt(0);
                    }
                }
            }
            usedForCombination.Clear();
            // check pungs
            if(playerSet.GameBricks.Bricks.Count > 1) {
                // Same scheme for pungs: anchor plus two partners, so the walk stops at two or
                // fewer remaining bricks.
                PlayerSet WithoutPung = playerSet.Copy("tmp", "tmp");
                List<Int32> k;
                Int32 i = 0, pos = 0;
                Brick b;
                while(WithoutPung.GameBricks.Bricks.Count > 2 && i < playerSet.GameBricks.Bricks.Count) {
                    b = playerSet.GameBricks.Bricks[i];
                    if(WithoutPung.GameBricks.Bricks.Contains(b)) {
                        pos = WithoutPung.GameBricks.Bricks.IndexOf(b);
                        WithoutPung.GameBricks.Bricks.RemoveAt(pos);
                        k = checkPung(WithoutPung, b, true);
                        if(k == null) {
                            WithoutPung.GameBricks.Bricks.Insert(pos, b);
                            ++i;
                        } else {
                            usedForCombination.Add(b);
                            k.Sort();
                            k.Reverse();
                            foreach(Int32 l in k) {
                                WithoutPung.GameBricks.Bricks.RemoveAt(l);
                            }
                            k.Insert(0, pos);
                            nameScansResult[playerName].Pungs.Add(k);
                        }
                    } else {
                        ++i;
                    }
                }
                // Pungs are reformed and applied exactly as the kongs were, through AcceptPung.
                nameScansResult[playerName].Reform();
                Int32 count = nameScansResult[playerName].Pungs.Count;
                for(i = 0; i < count; ++i) {
                    if(i < usedForCombination.Count) {
                        activeBrick = usedForCombination[i];
                        concealedCombPlayerName = playerName;
                        AcceptPung(CombinationState.Concealed);
                        playerSet.GameBricks.Bricks.Remove(activeBrick);
                        nameScansResult[playerName].Pungs.RemoveAt(0);
                    }
                }
            }
            usedForCombination.Clear();
            // check pairs
            if(playerSet.GameBricks.Bricks.Count > 1) {
                // Pairs: checkPair returns a single partner, so the walk goes on while at least
                // two bricks remain.
                PlayerSet WithoutPair = playerSet.Copy("tmp", "tmp");
                List<Int32> k;
                Int32 i = 0, pos = 0;
                Brick b;
                while(WithoutPair.GameBricks.Bricks.Count > 1 && i < playerSet.GameBricks.Bricks.Count) {
                    b = playerSet.GameBricks.Bricks[i];
                    if(WithoutPair.GameBricks.Bricks.Contains(b)) {
                        pos = WithoutPair.GameBricks.Bricks.IndexOf(b);
                        WithoutPair.GameBricks.Bricks.RemoveAt(pos);
                        k = checkPair(WithoutPair, b);
                        if(k == null) {
                            WithoutPair.GameBricks.Bricks.Insert(pos, b);
                            ++i;
                        } else {
                            usedForCombination.Add(b);
                            k.Sort();
                            k.Reverse();
                            foreach(Int32 l in k) {
                                WithoutPair.GameBricks.Bricks.RemoveAt(l);
                            }
                            k.Insert(0, pos);
                            nameScansResult[playerName].Pairs.Add(k);
                        }
                    } else {
                        ++i;
                    }
                }
                nameScansResult[playerName].Reform();
                Int32 count = nameScansResult[playerName].Pairs.Count;
                for(i = 0; i < count; ++i) {
                    if(i < usedForCombination.Count) {
                        activeBrick = usedForCombination[i];
                        concealedCombPlayerName = playerName;
                        // Within this class AcceptPair is reached only from this pass, always in
                        // concealed state.
                        AcceptPair(CombinationState.Concealed);
                        playerSet.GameBricks.Bricks.Remove(activeBrick);
                        nameScansResult[playerName].Pairs.RemoveAt(0);
                    }
                }
            }
            usedForCombination.Clear();
            // check chows
            if(playerSet.GameBricks.Bricks.Count > 1) {
                // Chows: only the first option checkChow offers for a brick is taken, even when
                // there are several.
                PlayerSet WithoutChow = playerSet.Copy("tmp", "tmp");
                List<Int32> k;
                Int32 i = 0, pos = 0;
                Brick b;
                while(WithoutChow.GameBricks.Bricks.Count > 2 && i < playerSet.GameBricks.Bricks.Count) {
                    b = playerSet.GameBricks.Bricks[i];
                    if(WithoutChow.GameBricks.Bricks.Contains(b)) {
                        pos = WithoutChow.GameBricks.Bricks.IndexOf(b);
                        WithoutChow.GameBricks.Bricks.RemoveAt(pos);
                        // turn is passed as true because checkChow refuses everything otherwise.
                        List<List<Int32>> chows = checkChow(WithoutChow, b, true);
                        if(chows == null) {
                            k = null;
                        } else if(chows.Count > 0) {
                            k = chows[0];
                        } else {
                            k = null;
                        }
                        if(k == null) {
                            WithoutChow.GameBricks.Bricks.Insert(pos, b);
                            ++i;
                        } else {
                            usedForCombination.Add(b);
                            k.Sort();
                            k.Reverse();
                            foreach(Int32 l in k) {
                                WithoutChow.GameBricks.Bricks.RemoveAt(l);
                            }
                            k.Insert(0, pos);
                            nameScansResult[playerName].Chows.Add(k);
                        }
                    } else {
                        ++i;
                    }
                }
                nameScansResult[playerName].Reform();
                // Chows are applied like the other stages; nothing follows this stage, so bricks
                // that fit no group stay in the hand.
                Int32 count = nameScansResult[playerName].Chows.Count;
                for(i = 0; i < count; ++i) {
                    if(i < usedForCombination.Count) {
                        activeBrick = usedForCombination[i];
                        concealedCombPlayerName = playerName;
                        AcceptChow(CombinationState.Concealed);
                        playerSet.GameBricks.Bricks.Remove(activeBrick);
                        nameScansResult[playerName].Chows.RemoveAt(0);
                    }
                }
            }
        }
        /// <summary>
        /// Handles a player declaring a combination from their own hand rather than claiming a
        /// brick on offer: Kong forms a concealed kong from four equal bricks, Out tests the whole
        /// hand for a win using its last brick as the winning one. Returns the Accept result, or
        /// NoCombs when nothing fits; any other type returns NoCombs with ComposeFail left false.
        /// </summary>
        public String compose(String name, String type) {
            IsConcealed = true;
            composeFail = false;
            concealedCombPlayerName = name;
            actingPlayer = name;
            String output = "NoCombs";
            PlayerSet ps = game.getRound().GetPlayerSet(name);
            // Only this player's groups matter, so all earlier groups are dropped and a fresh
            // entry made.
            nameScansResult.Clear();
            nameScansResult.Add(name, new ScansResult());
            switch(type) {
                case "Kong":
                    List<Int32> kong;
                    // Scratch copy for the search; each candidate is taken out so it does not
                    // count as its own partner.
                    PlayerSet withoutKong = ps.Copy("kong", "kong");
                    foreach(Brick b in ps.GameBricks.Bricks) {
                        if(withoutKong.GameBricks.Bricks.Contains(b)) {
                            // Position in the real hand; the copy keeps the same order because
                            // every failed candidate is put back at the same slot.
                            Int32 pos = ps.GameBricks.Bricks.IndexOf(b);
                            withoutKong.GameBricks.Bricks.Remove(b);
                            kong = checkKong(withoutKong, b, true);
                            if(kong != null) {
                                // Group layout: anchor position first, then partner positions in
                                // the copy with the anchor removed.
                                kong.Insert(0, pos);
                                nameScansResult[name].Kongs.Add(kong);
                                // Only the first kong found is declared.
                                break;
                            }
                            withoutKong.GameBricks.Bricks.Insert(pos, b);
                        }
                    }
                    if(nameScansResult[name] == null) {
                        composeFail = true;
                        return output;
                    }
                    if(nameScansResult[name].Kongs == null) {
                        composeFail = true;
                        return output;
                    }
                    // No group recorded means the hand holds no four equal bricks.
                    if(nameScansResult[name].Kongs.Count == 0) {
                        composeFail = true;
                        return output;
                    }
                    // The anchor leaves the real hand before AcceptKong runs, so the hand now
                    // matches the copy the partner positions came from; this is why no Reform is
                    // needed here, unlike in finalizePlayerSets.
                    activeBrick = game.getRound().GetPlayerSet(name).GameBricks.Bricks[nameScansResult[name].Kongs[0][0]];
                    game.getRound().GetPlayerSet(name).GameBricks.Bricks.RemoveAt(nameScansResult[name].Kongs[0][0]);
                    // concealedCombPlayerName was set above, so AcceptKong takes the concealed
                    // path and uses Kongs[0].
                    output = AcceptKong(CombinationState.Concealed);
                    if(output.Equals("NoCombs")) {
                        composeFail = true;
                    } else {
                        composeFail = false;
                        IsKong = true;
                        // The player gets the turn back with the kong flag, as check_events does
                        // for claimed kongs.
                        game.getRound().ChangeTurn(name, IsKong);
                    }
                    break;
                case "Out":
                    // The last brick of the hand serves as the winning brick: it is taken out and
                    // checkOut tests the rest plus this brick.
                    Int32 pos2 = game.getRound().GetPlayerSet(name).GameBricks.Bricks.Count - 1;
                    activeBrick = game.getRound().GetPlayerSet(name).GameBricks.Bricks[pos2];
                    game.getRound().GetPlayerSet(name).GameBricks.Bricks.RemoveAt(pos2);
                    // actingPlayer was set to this name above, so the winning search records its
                    // groups under it.
                    List<Int32> usedBricksPositions = checkOut(game.getRound().GetPlayerSet(name), activeBrick, true);
                    if(usedBricksPositions == null) {
                        composeFail = true;
                        // Not a win: the brick returns to the slot it came from, leaving the hand
                        // as it was.
                        game.getRound().GetPlayerSet(name).GameBricks.Bricks.Insert(pos2, activeBrick);
                        return output;
                    }
                    // AcceptOut appends the brick to the end of the hand again, restoring the
                    // layout checkOut scanned.
                    output = AcceptOut(CombinationState.Concealed);
                    if(output.Equals("NoCombs")) {
                        composeFail = true;
                    } else {
                        composeFail = false;
                    }
                    break;
            }
            return output;
        }
        /// <summary>
        /// Declares a win: picks the winner, appends the active brick to their hand, splits the
        /// hand into the groups the winning search recorded and stores them as concealed
        /// combinations in ClosedCombinations, then marks the set as won and returns Mahjong. The
        /// winner comes from the Out answers in melded state and from concealedCombPlayerName in
        /// concealed state.
        /// </summary>
        private String AcceptOut(String state) {
            String result = "NoCombs";
            String playerName = "";
            if(state == CombinationState.Melded) {
                List<String> playersThatWants = new List<String>();
                foreach(String key in PlayerEvent.Keys) {
                    if(PlayerEvent[key].Equals("Out")) {
                        playersThatWants.Add(key);
                    }
                }
                if(playersThatWants.Count == 0) {
                    return result;
                }
                // With several Out claims RollController picks one of them relative to the round's
                // current player; null means none could be chosen.
                RollController rollController = RollController.getInstance();
                playerName = rollController.getPlayerSequence(game.getRound().CurrentPlayer, playersThatWants);
                if(playerName == null) {
                    return result;
                }
            } else if(state == CombinationState.Concealed) {
                if(concealedCombPlayerName.Equals("")) {
                    return result;
                }
                playerName = concealedCombPlayerName;
            }
            // checkOut scanned the hand with this brick appended last, so appending it here lines
            // the real hand up with the scanned positions.
            if(activeBrick != null) {
                game.getRound().GetPlayerSet(playerName).GameBricks.Bricks.Add(activeBrick);
            }
            // Group positions are shifted once here so that each includes its anchor's slot.
            nameScansResult[playerName].Reform();
            if(playerName == null) {
                return result;
            }
            if(playerName.Equals("")) {
                return result;
            }
            PlayerSet winnerSet = game.getRound().GetPlayerSet(playerName);
            // set their combinations
            foreach(List<Int32> usedForCombination in nameScansResult[playerName].Kongs) {
                // Each group is taken out highest position first so its other positions stay
                // valid; the lists are consumed in the kong, pung, pair, chow order in which the
                // search recorded them.
                List<Brick> combBricks = new List<Brick>();
                usedForCombination.Sort();
                usedForCombination.Reverse();
                foreach(Int32 pos in usedForCombination) {
                    combBricks.Add(winnerSet.GameBricks.Bricks[pos]);
                    winnerSet.GameBricks.Bricks.RemoveAt(pos);
                }
                // A combination is created only when the group yielded exactly four bricks; score
                // and modifier stay 0 when no Player is found under the name.
                if(combBricks.Count == 4) {
                    Int32 score = 0, scoreModifier = 0;
                    Player player = game.getPlayer(playerName);
                    if(player != null) {
                        score = SimpleCombination.getScore(game.getRound().Wind, player.Wind, SimpleCombinationType.Kong, CombinationState.Concealed, combBricks);
                        scoreModifier += SimpleCombination.getScoreModifier(game.getRound().Wind, player.Wind, SimpleCombinationType.Kong, CombinationState.Concealed, combBricks);
                    }
                    SimpleCombination comb = new SimpleCombination(combBricks, SimpleCombinationType.Kong, CombinationState.Concealed, score, scoreModifier);
                    comb.AdditionalInfo = SimpleCombination.formAdditionalInfo(game.getRound().Wind, player.Wind, comb.Bricks);
                    game.getRound().GetPlayerSet(playerName).ClosedCombinations.Add(comb);
                }
            }
            foreach(List<Int32> usedForCombination in nameScansResult[playerName].Pungs) {
                List<Brick> combBricks = new List<Brick>();
                usedForCombination.Sort();
                usedForCombination.Reverse();
                foreach(Int32 pos in usedForCombination) {
                    combBricks.Add(winnerSet.GameBricks.Bricks[pos]);
                    winnerSet.GameBricks.Bricks.RemoveAt(pos);
                }
                // Pung groups must yield three bricks.
                if(combBricks.Count == 3) {
                    Int32 score = 0, scoreModifier = 0;
                    Player player = game.getPlayer(playerName);
                    if(player != null) {
                        score = SimpleCombination.getScore(game.getRound().Wind, player.Wind, SimpleCombinationType.Pung, CombinationState.Concealed, combBricks);
                        scoreModifier += SimpleCombination.getScoreModifier(game.getRound().Wind, player.Wind, SimpleCombinationType.Pung, CombinationState.Concealed, combBricks);
                    }
                    SimpleCombination comb = new SimpleCombination(combBricks, SimpleCombinationType.Pung, CombinationState.Concealed, score, scoreModifier);
                    comb.AdditionalInfo = SimpleCombination.formAdditionalInfo(game.getRound().Wind, player.Wind, comb.Bricks);
                    game.getRound().GetPlayerSet(playerName).ClosedCombinations.Add(comb);
                }
            }
            foreach(List<Int32> usedForCombination in nameScansResult[playerName].Pairs) {
                List<Brick> combBricks = new List<Brick>();
                usedForCombination.Sort();
                usedForCombination.Reverse();
                foreach(Int32 pos in usedForCombination) {
                    combBricks.Add(winnerSet.GameBricks.Bricks[pos]);
                    winnerSet.GameBricks.Bricks.RemoveAt(pos);
                }
                // Pair groups must yield two bricks.
                if(combBricks.Count == 2) {
                    Int32 score = 0, scoreModifier = 0;
                    Player player = game.getPlayer(playerName);
                    if(player != null) {
                        score = SimpleCombination.getScore(game.getRound().Wind, player.Wind, SimpleCombinationType.Pair, CombinationState.Concealed, combBricks);
                        scoreModifier += SimpleCombination.getScoreModifier(game.getRound().Wind, player.Wind, SimpleCombinationType.Pair, CombinationState.Concealed, combBricks);
                    }
                    SimpleCombination comb = new SimpleCombination(combBricks, SimpleCombinationType.Pair, CombinationState.Concealed, score, scoreModifier);
                    comb.AdditionalInfo = SimpleCombination.formAdditionalInfo(game.getRound().Wind, player.Wind, comb.Bricks);
                    game.getRound().GetPlayerSet(playerName).ClosedCombinations.Add(comb);
                }
            }
            // Chow groups are stored without AdditionalInfo, as in AcceptChow.
            foreach(List<Int32> usedForCombination in nameScansResult[playerName].Chows) {
                List<Brick> combBricks = new List<Brick>();
                usedForCombination.Sort();
                usedForCombination.Reverse();
                foreach(Int32 pos in usedForCombination) {
                    combBricks.Add(winnerSet.GameBricks.Bricks[pos]);
                    winnerSet.GameBricks.Bricks.RemoveAt(pos);
                }
                if(combBricks.Count == 3) {
                    Int32 score = 0, scoreModifier = 0;
                    Player player = game.getPlayer(playerName);
                    if(player != null) {
                        score = SimpleCombination.getScore(game.getRound().Wind, player.Wind, SimpleCombinationType.Chow, CombinationState.Concealed, combBricks);
                        scoreModifier += SimpleCombination.getScoreModifier(game.getRound().Wind, player.Wind, SimpleCombinationType.Chow, CombinationState.Concealed, combBricks);
                    }
                    SimpleCombination comb = new SimpleCombination(combBricks, SimpleCombinationType.Chow, CombinationState.Concealed, score, scoreModifier);
                    game.getRound().GetPlayerSet(playerName).ClosedCombinations.Add(comb);
                }
            }
            if(state == CombinationState.Concealed) {
                concealedCombPlayerName = "";
            }
            // Reached even when some group produced no combination; the set is marked as won
            // regardless.
            result = "Mahjong";
            game.getRound().GetPlayerSet(playerName).HasWon = true;
            return result;
        }
        /// <summary>
        /// Grants a kong and returns a description of the hand change: player name, a remove part
        /// listing bricks taken from the hand, and an add part. In melded state the claimer is
        /// chosen among the Kong answers and their stored positions are used; in concealed state
        /// the first group of concealedCombPlayerName is used. The active brick always becomes the
        /// fourth brick, and ComposePlayer and IsKong are set so the turn can move.
        /// </summary>
        private String AcceptKong(String state) {
            String result = "NoCombs";
            // output lists removed bricks after Separator.Remove, output2 the added brick after
            // Separator.Add.
            String output = Separator.Remove + Separator.Normal;
            String output2 = Separator.Add + Separator.Normal;
            String playerName = "";
            List<Brick> combBricks = new List<Brick>();
            if(state == CombinationState.Melded) {
                List<String> playersThatWantsKong = new List<String>();
                foreach(String key in PlayerEvent.Keys) {
                    if(PlayerEvent[key].Equals(SimpleCombinationType.Kong)) {
                        playersThatWantsKong.Add(key);
                    }
                }
                if(playersThatWantsKong.Count == 0) {
                    return result;
                }
                RollController rollController = RollController.getInstance();
                // With several Kong claims RollController picks one relative to the round's
                // current player; null aborts with NoCombs.
                playerName = rollController.getPlayerSequence(game.getRound().CurrentPlayer, playersThatWantsKong);
                if(playerName == null) {
                    return result;
                }
                // Bricks are gathered before any removal so the positions still refer to the
                // untouched hand.
                if(PlayerBricks[playerName] != null) {
                    foreach(Int32 item in PlayerBricks[playerName]) {
                        combBricks.Add(game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item]);
                    }
                }
                // Positions are highest first from AddEvent, so removing each right after reading
                // it keeps the rest valid; the first position gets no Inner separator.
                foreach(Int32 item in PlayerBricks[playerName]) {
                    if(PlayerBricks[playerName].IndexOf(item) == 0) {
                        output += game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item];
                    } else {
                        output += Separator.Inner + game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item];
                    }
                    game.getRound().GetPlayerSet(playerName).GameBricks.Bricks.RemoveAt(item);
                }
                // In melded state the brick on offer forms the add part.
                output2 += activeBrick.ToString();
            } else {
                if(concealedCombPlayerName.Equals("")) {
                    return result;
                }
                playerName = concealedCombPlayerName;
                // No group recorded for the player means there is nothing to build.
                if(nameScansResult[playerName].Kongs.Count == 0) {
                    return result;
                }
                // The anchor position is dropped; the anchor brick is activeBrick and is not taken
                // out of the hand here.
                nameScansResult[playerName].Kongs[0].RemoveAt(0);
                // Highest first, for the same RemoveAt reason as in AddEvent.
                nameScansResult[playerName].Kongs[0].Sort();
                nameScansResult[playerName].Kongs[0].Reverse();
                Int32 pos = -1;
                // Collected in a separate pass before any RemoveAt shifts the hand.
                for(Int32 i = 0; i < nameScansResult[playerName].Kongs[0].Count; ++i) {
                    pos = nameScansResult[playerName].Kongs[0][i];
                    combBricks.Add(game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos]);
                }
                for(Int32 i = 0; i < nameScansResult[playerName].Kongs[0].Count; ++i) {
                    pos = nameScansResult[playerName].Kongs[0][i];
                    if(i == 0) {
                        output += game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos];
                    } else {
                        output += Separator.Inner + game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos];
                    }
                    game.getRound().GetPlayerSet(playerName).GameBricks.Bricks.RemoveAt(pos);
                }
                // In concealed state the active brick is listed in the remove part and the add
                // part stays empty.
                output += Separator.Inner + activeBrick;
            }
            if(playerName.Equals("")) {
                return result;
            }
            combBricks.Add(activeBrick);
            // A combination is stored only with exactly four bricks; the result string below is
            // returned either way.
            if(combBricks.Count == 4) {
                Int32 score = 0, scoreModifier = 0;
                Player player = game.getPlayer(playerName);
                if(player != null) {
                    score = SimpleCombination.getScore(game.getRound().Wind, player.Wind, SimpleCombinationType.Kong, state, combBricks);
                    scoreModifier += SimpleCombination.getScoreModifier(game.getRound().Wind, player.Wind, SimpleCombinationType.Kong, state, combBricks);
                }
                SimpleCombination comb = new SimpleCombination(combBricks, SimpleCombinationType.Kong, state, score, scoreModifier);
                comb.AdditionalInfo = SimpleCombination.formAdditionalInfo(game.getRound().Wind, player.Wind, comb.Bricks);
                // Claimed and concealed kongs alike go into OpenCombinations here.
                game.getRound().GetPlayerSet(playerName).OpenCombinations.Add(comb);
            }
            if(state == CombinationState.Concealed) {
                concealedCombPlayerName = "";
            }
            // Shape: name, Normal, Remove, Normal, hand bricks joined by Inner, Normal, Add,
            // Normal, added brick.
            result = playerName + Separator.Normal + output + Separator.Normal + output2;
            ComposePlayer = playerName;
            IsKong = true;
            return result;
        }
        /// <summary>
        /// Same flow as AcceptKong with two hand bricks and the active brick as the third; it sets
        /// ComposePlayer but not IsKong, so the turn change is a plain one.
        /// </summary>
        private String AcceptPung(String state) {
            String result = "NoCombs";
            String output = Separator.Remove + Separator.Normal;
            String output2 = Separator.Add + Separator.Normal;
            String playerName = "";
            List<Brick> combBricks = new List<Brick>();
            if(state == CombinationState.Melded) {
                List<String> playersThatWantsPung = new List<String>();
                foreach(String key in PlayerEvent.Keys) {
                    if(PlayerEvent[key].Equals(SimpleCombinationType.Pung)) {
                        playersThatWantsPung.Add(key);
                    }
                }
                if(playersThatWantsPung.Count == 0) {
                    return result;
                }
                RollController rollController = RollController.getInstance();
                // With several Pung claims RollController picks one relative to the round's
                // current player.
                playerName = rollController.getPlayerSequence(game.getRound().CurrentPlayer, playersThatWantsPung);
                if(playerName == null) {
                    return result;
                }
                if(PlayerBricks[playerName] != null) {
                    foreach(Int32 item in PlayerBricks[playerName]) {
                        combBricks.Add(game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item]); //add to combbricks
                    }
                }
                // Descending positions let each RemoveAt follow its read without shifting the
                // others.
                foreach(Int32 item in PlayerBricks[playerName]) {
                    if(PlayerBricks[playerName].IndexOf(item) == 0) {
                        output += game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item];
                    } else {
                        output = output + Separator.Inner + game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item];
                    }
                    game.getRound().GetPlayerSet(playerName).GameBricks.Bricks.RemoveAt(item);
                }
                output2 += activeBrick.ToString();
            } else {
                if(concealedCombPlayerName.Equals("")) {
                    return result;
                }
                playerName = concealedCombPlayerName;

                if(nameScansResult[playerName].Pungs.Count == 0) {
                    return result;
                }
                // Anchor position dropped, partners sorted highest first for safe removal.
                nameScansResult[playerName].Pungs[0].RemoveAt(0);
                nameScansResult[playerName].Pungs[0].Sort();
                nameScansResult[playerName].Pungs[0].Reverse();
                Int32 pos = -1;
                for(Int32 i = 0; i < nameScansResult[playerName].Pungs[0].Count; ++i) {
                    pos = nameScansResult[playerName].Pungs[0][i];
                    combBricks.Add(game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos]);
                }
                for(Int32 i = 0; i < nameScansResult[playerName].Pungs[0].Count; ++i) {
                    pos = nameScansResult[playerName].Pungs[0][i];
                    if(i == 0) {
                        output += game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos];
                    } else {
                        output = output + Separator.Inner + game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos];
                    }
                    game.getRound().GetPlayerSet(playerName).GameBricks.Bricks.RemoveAt(pos);
                }
                output = output + Separator.Inner + activeBrick;
            }

            if(playerName.Equals("")) {
                return result;
            }
            combBricks.Add(activeBrick);
            // Exactly three bricks are needed to store the pung.
            if(combBricks.Count == 3) {
                Int32 score = 0, scoreModifier = 0;
                Player player = game.getPlayer(playerName);
                if(player != null) {
                    score = SimpleCombination.getScore(game.getRound().Wind, player.Wind, SimpleCombinationType.Pung, state, combBricks);
                    scoreModifier += SimpleCombination.getScoreModifier(game.getRound().Wind, player.Wind, SimpleCombinationType.Pung, state, combBricks);

                }
                SimpleCombination comb = new SimpleCombination(combBricks, SimpleCombinationType.Pung, state, score, scoreModifier);
                comb.AdditionalInfo = SimpleCombination.formAdditionalInfo(game.getRound().Wind, player.Wind, comb.Bricks);
                game.getRound().GetPlayerSet(playerName).OpenCombinations.Add(comb);
            }
            if(state == CombinationState.Concealed) {
                concealedCombPlayerName = "";
            }
            result = playerName + Separator.Normal + output + Separator.Normal + output2;
            ComposePlayer = playerName;
            return result;
        }
        /// <summary>
        /// Same flow for a pair: one hand brick plus the active brick. Its melded branch reads Pair
        /// answers, a kind check_events does not test for.
        /// </summary>
        private String AcceptPair(String state) {
            String result = "NoCombs";
            String output = Separator.Remove + Separator.Normal;
            String output2 = Separator.Add + Separator.Normal;
            String playerName = "";
            List<Brick> combBricks = new List<Brick>();
            if(state == CombinationState.Melded) {
                List<String> playersThatWantsPair = new List<String>();
                foreach(String key in PlayerEvent.Keys) {
                    if(PlayerEvent[key].Equals(SimpleCombinationType.Pair)) {
                        playersThatWantsPair.Add(key);
                    }
                }
                if(playersThatWantsPair.Count == 0) {
                    return result;
                }
                RollController rollController = RollController.getInstance();
                playerName = rollController.getPlayerSequence(game.getRound().CurrentPlayer, playersThatWantsPair);
                if(playerName == null) {
                    return result;
                }
                if(PlayerBricks[playerName] != null) {
                    foreach(Int32 item in PlayerBricks[playerName]) {
                        combBricks.Add(game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item]); //add to combbricks
                    }
                }
                foreach(Int32 item in PlayerBricks[playerName]) {
                    if(PlayerBricks[playerName].IndexOf(item) == 0) {
                        output += game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item];
                    } else {
                        output = output + Separator.Inner + game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item];
                    }
                    game.getRound().GetPlayerSet(playerName).GameBricks.Bricks.RemoveAt(item);
                }
                output2 += activeBrick.ToString();
            } else {
                if(concealedCombPlayerName.Equals("")) {
                    return result;
                }
                playerName = concealedCombPlayerName;

                if(nameScansResult[playerName].Pairs.Count == 0) {
                    return result;
                }
                // Anchor position dropped; the single partner position remains.
                nameScansResult[playerName].Pairs[0].RemoveAt(0);
                nameScansResult[playerName].Pairs[0].Sort();
                nameScansResult[playerName].Pairs[0].Reverse();
                Int32 pos = -1;
                for(Int32 i = 0; i < nameScansResult[playerName].Pairs[0].Count; ++i) {
                    pos = nameScansResult[playerName].Pairs[0][i];
                    combBricks.Add(game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos]);
                }
                for(Int32 i = 0; i < nameScansResult[playerName].Pairs[0].Count; ++i) {
                    pos = nameScansResult[playerName].Pairs[0][i];
                    if(i == 0) {
                        output += game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos];
                    } else {
                        output = output + Separator.Inner + game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos];
                    }
                    game.getRound().GetPlayerSet(playerName).GameBricks.Bricks.RemoveAt(pos);
                }
                output = output + Separator.Inner + activeBrick;
            }

            if(playerName.Equals("")) {
                return result;
            }

            combBricks.Add(activeBrick);
            // Stored only with exactly two bricks.
            if(combBricks.Count == 2) {
                Int32 score = 0, scoreModifier = 0;
                Player player = game.getPlayer(playerName);
                if(player != null) {
                    score = SimpleCombination.getScore(game.getRound().Wind, player.Wind, SimpleCombinationType.Pair, state, combBricks);
                    scoreModifier += SimpleCombination.getScoreModifier(game.getRound().Wind, player.Wind, SimpleCombinationType.Pair, state, combBricks);
                }
                SimpleCombination comb = new SimpleCombination(combBricks, SimpleCombinationType.Pair, state, score, scoreModifier);
                comb.AdditionalInfo = SimpleCombination.formAdditionalInfo(game.getRound().Wind, player.Wind, comb.Bricks);
                game.getRound().GetPlayerSet(playerName).OpenCombinations.Add(comb);
            }
            if(state == CombinationState.Concealed) {
                concealedCombPlayerName = "";
            }
            result = playerName + Separator.Normal + output + Separator.Normal + output2;
            ComposePlayer = playerName;
            return result;
        }
        /// <summary>
        /// Same flow for a chow: two hand bricks plus the active one. Unlike the kong, pung and
        /// pair cases, no AdditionalInfo is set on the combination.
        /// </summary>
        private String AcceptChow(String state) {
            String result = "NoCombs";
            String output = Separator.Remove + Separator.Normal;
            String output2 = Separator.Add + Separator.Normal;
            String playerName = "";
            List<Brick> combBricks = new List<Brick>();
            if(state == CombinationState.Melded) {
                List<String> playersThatWantsChow = new List<String>();
                foreach(String key in PlayerEvent.Keys) {
                    if(PlayerEvent[key].Equals(SimpleCombinationType.Chow)) {
                        playersThatWantsChow.Add(key);
                    }
                }
                if(playersThatWantsChow.Count == 0) {
                    return result;
                }
                RollController rollController = RollController.getInstance();
                playerName = rollController.getPlayerSequence(game.getRound().CurrentPlayer, playersThatWantsChow);
                if(playerName == null) {
                    return result;
                }
                if(PlayerBricks[playerName] != null) {
                    foreach(Int32 item in PlayerBricks[playerName]) {
                        combBricks.Add(game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item]); //add to combbricks
                    }
                }
                foreach(Int32 item in PlayerBricks[playerName]) {
                    if(PlayerBricks[playerName].IndexOf(item) == 0) {
                        output += game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item];
                    } else {
                        output = output + Separator.Inner + game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[item];
                    }
                    game.getRound().GetPlayerSet(playerName).GameBricks.Bricks.RemoveAt(item);
                }
                output2 += activeBrick.ToString();
            } else {
                if(concealedCombPlayerName.Equals("")) {
                    return result;
                }
                playerName = concealedCombPlayerName;

                if(nameScansResult[playerName].Chows.Count == 0) {
                    return result;
                }
                // The anchor is the brick the chow was built around; its two neighbours' positions
                // remain.
                nameScansResult[playerName].Chows[0].RemoveAt(0);
                nameScansResult[playerName].Chows[0].Sort();
                nameScansResult[playerName].Chows[0].Reverse();
                Int32 pos = -1;
                for(Int32 i = 0; i < nameScansResult[playerName].Chows[0].Count; ++i) {
                    pos = nameScansResult[playerName].Chows[0][i];
                    combBricks.Add(game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos]);
                }
                for(Int32 i = 0; i < nameScansResult[playerName].Chows[0].Count; ++i) {
                    pos = nameScansResult[playerName].Chows[0][i];
                    if(i == 0) {
                        output += game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos];
                    } else {
                        output = output + Separator.Inner + game.getRound().GetPlayerSet(playerName).GameBricks.Bricks[pos];
                    }
                    game.getRound().GetPlayerSet(playerName).GameBricks.Bricks.RemoveAt(pos);
                }
                output = output + Separator.Inner + activeBrick;
            }
            if(playerName.Equals("")) {
                return result;
            }
            combBricks.Add(activeBrick);
            // Exactly three bricks are needed to store the chow.
            if(combBricks.Count == 3) {
                Int32 score = 0, scoreModifier = 0;
                Player player = game.getPlayer(playerName);
                if(player != null) {
                    score = SimpleCombination.getScore(game.getRound().Wind, player.Wind, SimpleCombinationType.Chow, state, combBricks);
                    scoreModifier += SimpleCombination.getScoreModifier(game.getRound().Wind, player.Wind, SimpleCombinationType.Chow, state, combBricks);
                }
                SimpleCombination comb = new SimpleCombination(combBricks, SimpleCombinationType.Chow, state, score, scoreModifier);
                game.getRound().GetPlayerSet(playerName).OpenCombinations.Add(comb);
            }
            if(state == CombinationState.Concealed) {
                concealedCombPlayerName = "";
            }
            result = playerName + Separator.Normal + output + Separator.Normal + output2;
            ComposePlayer = playerName;
            return result;
        }
        /// <summary>
        /// Finds the first hand brick equal to actBrick: same runtime type and same number, dragon
        /// colour or wind direction. Returns a one-element list with its position, or null when
        /// nothing matches or the set has no bricks collection. A brick of any other kind never
        /// matches.
        /// </summary>
        private List<Int32> checkPair(PlayerSet playerSet, Brick actBrick) {
            if(playerSet == null) {
                return null;
            }
            if(playerSet.GameBricks == null) {
                return null;
            }
            List<Int32> retVal = new List<Int32>();
            Int32 index = 0;
            foreach(Brick item in playerSet.GameBricks.Bricks) {
                // Types must be exactly equal, not just related, before the casts below.
                if(item.GetType().Equals(actBrick.GetType())) {
                    if(actBrick is NumericBrick) {
                        Int32 num1 = ((NumericBrick)actBrick).Number;
                        Int32 num2 = ((NumericBrick)item).Number;
                        if(num1 == num2) {
                            retVal.Add(index);
                        }
                    } else if(actBrick is DragonBrick) {
                        String color1 = ((DragonBrick)actBrick).Color;
                        String color2 = ((DragonBrick)item).Color;
                        if(color1 == color2) {
                            retVal.Add(index);
                        }
                    } else if(actBrick is WindBrick) {
                        String direction1 = ((WindBrick)actBrick).Direction;
                        String direction2 = ((WindBrick)item).Direction;
                        if(direction1 == direction2) {
                            retVal.Add(index);
                        }
                    }
                }
                ++index;
            }
            if(retVal.Count < 1) {
                return null;
            }
            // Only the first match is kept.
            if(retVal.Count > 1) {
                retVal.RemoveRange(1, retVal.Count - 1);
            }
            return retVal;
        }
        /// <summary>
        /// Lists the ways actBrick can complete a run with two same-type numeric bricks from the
        /// hand; each option is the two hand positions. Returns null when turn is false, the brick
        /// is not numeric, or no run exists.
        /// </summary>
        private List<List<Int32>> checkChow(PlayerSet playerSet, Brick actBrick, Boolean turn) {
            if(!turn) {
                return null;
            }
            if(playerSet == null) {
                return null;
            }
            if(playerSet.GameBricks == null) {
                return null;
            }
            if(!(actBrick is NumericBrick)) {
                return null;
            }
            List<List<Int32>> chows = new List<List<Int32>>();
            Int32[] possibilities; //index, value possibilities: -2, -1, 0, 1, 2
            // Five slots for numbers actBrick-2 to actBrick+2; -2 marks a missing number and the
            // middle -1 stands for actBrick itself, which counts as present.
            possibilities = new Int32[] { -2, -2, -1, -2, -2 };
            Int32 index = 0;
            foreach(Brick item in playerSet.GameBricks.Bricks) {
                if(item.GetType().Equals(actBrick.GetType())) {
                    Int32 num1 = ((NumericBrick)actBrick).Number;
                    Int32 num2 = ((NumericBrick)item).Number;
                    if(num1 != num2) {
                        if(num2 >= num1 - 2 && num2 <= num1 + 2) {
                            // Slot = 2 + (num2 - num1). Example: actBrick 5 with hand bricks 3, 6,
                            // 4 at positions 0, 1, 2 gives slots [0,2,-1,1,-2]. A later brick with
                            // the same number overwrites the earlier position.
                            possibilities[2 - (num1 - num2)] = index;
                        }
                    }
                }
                index++;
            }
            // Each of the three windows of neighbouring slots contains the middle slot. In the
            // example, slots 0-2 give [0,2], slots 1-3 give [2,1], and slots 2-4 stop at the -2,
            // so two options result.
            for(Int32 i = 0; i < 3; i++) {
                List<Int32> chow = new List<Int32>();
                for(Int32 j = i; j < i + 3; j++) {
                    if(possibilities[j] >= -1) {
                        chow.Add(possibilities[j]);
                    } else {
                        break;
                    }
                }
                if(chow.Count == 3) {
                    // Dropping the -1 placeholder leaves just the two hand positions.
                    chow.Remove(-1);
                    chows.Add(chow);
                }
            }
            if(chows.Count == 0) {
                return null;
            }
            return chows;
        }
        /// <summary>
        /// Same matching as checkPair, but needs at least two equal bricks and returns the first
        /// two positions in hand order; null otherwise.
        /// </summary>
        private List<Int32> checkPung(PlayerSet playerSet, Brick actBrick, Boolean turn) {
            if(playerSet == null) {
                return null;
            }
            if(playerSet.GameBricks == null) {
                return null;
            }
            List<Int32> retVal = new List<Int32>();
            Int32 index = 0;
            foreach(Brick item in playerSet.GameBricks.Bricks) {
                if(item.GetType().Equals(actBrick.GetType())) {
                    if(actBrick is NumericBrick) {
                        Int32 num1 = ((NumericBrick)actBrick).Number;
                        Int32 num2 = ((NumericBrick)item).Number;
                        if(num1 == num2) {
                            retVal.Add(index);
                        }
                    } else if(actBrick is DragonBrick) {
                        String color1 = ((DragonBrick)actBrick).Color;
                        String color2 = ((DragonBrick)item).Color;
                        if(color1 == color2) {
                            retVal.Add(index);
                        }
                    } else if(actBrick is WindBrick) {
                        String direction1 = ((WindBrick)actBrick).Direction;
                        String direction2 = ((WindBrick)item).Direction;
                        if(direction1 == direction2) {
                            retVal.Add(index);
                        }
                    }
                }
                ++index;
            }
            if(retVal.Count < 2) {
                return null;
            }
            if(retVal.Count > 2) {
                retVal.RemoveRange(2, retVal.Count - 2);
            }
            return retVal;
        }
        /// <summary>
        /// Same matching, needing three equal bricks and returning the first three positions; with
        /// the brick taken out beforehand this means four of a kind.
        /// </summary>
        private List<Int32> checkKong(PlayerSet playerSet, Brick actBrick, Boolean turn) {
            if(playerSet == null) {
                return null;
            }
            if(playerSet.GameBricks == null) {
                return null;
            }
            List<Int32> retVal = new List<Int32>();
            Int32 index = 0;
            foreach(Brick item in playerSet.GameBricks.Bricks) {
                if(item.GetType().Equals(actBrick.GetType())) {
                    if(actBrick is NumericBrick) {
                        Int32 num1 = ((NumericBrick)actBrick).Number;
                        Int32 num2 = ((NumericBrick)item).Number;
                        if(num1 == num2) {
                            retVal.Add(index);
                        }
                    } else if(actBrick is DragonBrick) {
                        String color1 = ((DragonBrick)actBrick).Color;
                        String color2 = ((DragonBrick)item).Color;
                        if(color1 == color2) {
                            retVal.Add(index);
                        }
                    } else if(actBrick is WindBrick) {
                        String direction1 = ((WindBrick)actBrick).Direction;
                        String direction2 = ((WindBrick)item).Direction;
                        if(direction1 == direction2) {
                            retVal.Add(index);
                        }
                    }
                }
                ++index;
            }
            if(retVal.Count < 3) {
                return null;
            }
            if(retVal.Count > 3) {
                retVal.RemoveRange(3, retVal.Count - 3);
            }
            return retVal;
        }
        /// <summary>
        /// Tests whether the hand plus actBrick can be split completely into groups. It builds a
        /// scratch set from the hand with actBrick appended last, clears the player's earlier
        /// groups and runs the backtracking search; if the search empties the scratch set it
        /// returns every hand position, leaving the groups for AcceptOut, otherwise null.
        /// </summary>
        private List<Int32> checkOut(PlayerSet playerSet, Brick actBrick, Boolean turn) {
            if(!nameScansResult.Keys.Contains(playerSet.PlayerName)) {
                nameScansResult.Add(playerSet.PlayerName, new ScansResult());
            }
            // Copying through an array into a new list keeps the search from touching the real
            // hand's list.
            Brick[] arr = new Brick[playerSet.GameBricks.Bricks.Count];
            playerSet.GameBricks.Bricks.CopyTo(arr);
            PlayerSet tmpPlayerSet = new PlayerSet("_tmp", "tmp");
            tmpPlayerSet.GameBricks.Bricks = new List<Brick>();
            foreach(Brick item in arr) {
                tmpPlayerSet.GameBricks.Bricks.Add(item);
            }
            tmpPlayerSet.GameBricks.Bricks.Add(actBrick);
            // Positions cover the hand only, not the appended brick.
            List<Int32> allAcrossThePlayerSet = new List<Int32>();
            for(Int32 i = 0; i < playerSet.GameBricks.Bricks.Count; i++) {
                allAcrossThePlayerSet.Add(i);
            }
            // The search writes under actingPlayer, which the callers set to this same player.
            nameScansResult[playerSet.PlayerName].Clear();
            // ScanKong returns the same set it was given; an empty brick list marks a full split.
            tmpPlayerSet = ScanKong(tmpPlayerSet);
            if(tmpPlayerSet.GameBricks.Bricks.Count == 0) {
                return allAcrossThePlayerSet;
            }
            return null;
        }
        /// <summary>
        /// First level of a recursive backtracking search that tries to use up every brick in
        /// kongs, then pungs, pairs and chows. For each brick still present it tries forming a kong
        /// with it, recorded under actingPlayer, and then going on without one; after either, the
        /// rest goes to ScanPung. An empty list at any point returns at once, keeping the recorded
        /// groups; otherwise the option is undone and the next tried. It always returns the
        /// instance it was given.
        /// </summary>
        private PlayerSet ScanKong(PlayerSet TmpPlayerSet) {
            List<List<Int32>> previousInternalKongs = new List<List<Int32>>();
            // The loop walks a copy so the scratch list can be cut and restored inside it.
            PlayerSet iterationPlayerSet = TmpPlayerSet.Copy("kong", "kong");
            foreach(Brick b in iterationPlayerSet.GameBricks.Bricks) {
                // Bricks removed by an outer level are not in the list and are skipped.
                if(TmpPlayerSet.GameBricks.Bricks.Contains(b)) {
                    Int32 position = TmpPlayerSet.GameBricks.Bricks.IndexOf(b);
                    // Taken out so checkKong looks for three others.
                    TmpPlayerSet.GameBricks.Bricks.Remove(b);
                    previousInternalKongs.Clear();
                    List<Int32> currentKongs = checkKong(TmpPlayerSet, b, true);
                    if(currentKongs != null) {
                        previousInternalKongs.Add(currentKongs);
                    }
                    // The null entry is the option of going on without a kong built on this brick.
                    previousInternalKongs.Add(null);
                    if(previousInternalKongs.Count == 0) {
                        TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                    }
                    foreach(List<Int32> internalKongs in previousInternalKongs) {
                        List<Brick> previousPlayerSetBricks = TmpPlayerSet.GameBricks.Bricks;
                        if(internalKongs != null) {
                            // The three partners come out of the list; the group is stored with
                            // the brick's position first.
                            previousPlayerSetBricks = TmpPlayerSet.RemoveByPosition(internalKongs);
                            internalKongs.Insert(0, position);
                            nameScansResult[actingPlayer].Kongs.Add(internalKongs);
                            if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                                return TmpPlayerSet;
                            }
                            // Look for further kongs in what is left.
                            TmpPlayerSet = ScanKong(TmpPlayerSet);
                        } else {
                            // The option without a kong: the brick is put back before moving on to
                            // pungs.
                            TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                        }
                        if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                            return TmpPlayerSet;
                        }
                        // Whatever remains is handed down to the pung level.
                        TmpPlayerSet = ScanPung(TmpPlayerSet);
                        if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                            return TmpPlayerSet;
                        }
                        // This branch did not empty the list: the bricks are set back and the kong
                        // group removed, which also clears the pung, pair and chow groups found
                        // beneath it.
                        if(internalKongs != null) {
                            TmpPlayerSet.GameBricks.Bricks = previousPlayerSetBricks;
                            nameScansResult[actingPlayer].RemoveKong(internalKongs);
                        }
                        // When the list is not one brick short of the start, the brick at this
                        // position is taken out so the next option starts from the same state.
                        if(TmpPlayerSet.GameBricks.Bricks.Count != (iterationPlayerSet.GameBricks.Bricks.Count - 1)) {
                            TmpPlayerSet.GameBricks.Bricks.RemoveAt(position);
                        }
                    }
                    // After all options the brick goes back if missing, so the next brick is tried
                    // on the full list.
                    if(TmpPlayerSet.GameBricks.Bricks.Count < iterationPlayerSet.GameBricks.Bricks.Count) {
                        TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                    }
                }
            }
            return TmpPlayerSet;
        }
        /// <summary>
        /// Second level, same scheme as ScanKong with pungs, handing leftovers to ScanPair; undoing
        /// a pung clears the pair and chow groups below it.
        /// </summary>
        private PlayerSet ScanPung(PlayerSet TmpPlayerSet) {
            List<List<Int32>> previousInternalPungs = new List<List<Int32>>();
            PlayerSet iterationPlayerSet = TmpPlayerSet.Copy("pung", "pung");
            foreach(Brick b in iterationPlayerSet.GameBricks.Bricks) {
                if(TmpPlayerSet.GameBricks.Bricks.Contains(b)) {
                    Int32 position = TmpPlayerSet.GameBricks.Bricks.IndexOf(b);
                    TmpPlayerSet.GameBricks.Bricks.RemoveAt(position);
                    previousInternalPungs.Clear();
                    List<Int32> currentPungs = checkPung(TmpPlayerSet, b, true);
                    if(currentPungs != null) {
                        previousInternalPungs.Add(currentPungs);
                    }
                    previousInternalPungs.Add(null);
                    if(previousInternalPungs.Count == 0) {
                        TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                    }
                    foreach(List<Int32> internalPungs in previousInternalPungs) {
                        List<Brick> previousPlayerSetBricks = TmpPlayerSet.GameBricks.Bricks;
                        if(internalPungs != null) {
                            previousPlayerSetBricks = TmpPlayerSet.RemoveByPosition(internalPungs);
                            internalPungs.Insert(0, position);
                            nameScansResult[actingPlayer].Pungs.Add(internalPungs);
                            if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                                return TmpPlayerSet;
                            }
                            TmpPlayerSet = ScanPung(TmpPlayerSet);
                        } else {
                            TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                        }
                        if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                            return TmpPlayerSet;
                        }
                        TmpPlayerSet = ScanPair(TmpPlayerSet);
                        if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                            return TmpPlayerSet;
                        }
                        if(internalPungs != null) {
                            TmpPlayerSet.GameBricks.Bricks = previousPlayerSetBricks;
                            nameScansResult[actingPlayer].RemovePung(internalPungs);
                        }
                        if(TmpPlayerSet.GameBricks.Bricks.Count != (iterationPlayerSet.GameBricks.Bricks.Count - 1)) {
                            TmpPlayerSet.GameBricks.Bricks.RemoveAt(position);
                        }
                    }
                    if(TmpPlayerSet.GameBricks.Bricks.Count < iterationPlayerSet.GameBricks.Bricks.Count) {
                        TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                    }
                }
            }
            return TmpPlayerSet;
        }
        /// <summary>
        /// Third level, same scheme with the single partner checkPair finds, so several pairs can
        /// be recorded; leftovers go to ScanChow and undoing a pair clears the chow groups.
        /// </summary>
        private PlayerSet ScanPair(PlayerSet TmpPlayerSet) {
            List<List<Int32>> previousInternalPairs = new List<List<Int32>>();
            PlayerSet iterationPlayerSet = TmpPlayerSet.Copy("pair", "pair");
            foreach(Brick b in iterationPlayerSet.GameBricks.Bricks) {
                if(TmpPlayerSet.GameBricks.Bricks.Contains(b)) {
                    Int32 position = TmpPlayerSet.GameBricks.Bricks.IndexOf(b);
                    TmpPlayerSet.GameBricks.Bricks.RemoveAt(position);
                    previousInternalPairs.Clear();
                    List<Int32> currentPairs = checkPair(TmpPlayerSet, b);
                    if(currentPairs != null) {
                        previousInternalPairs.Add(currentPairs);
                    }
                    previousInternalPairs.Add(null);
                    if(previousInternalPairs.Count == 0) {
                        TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                    }
                    foreach(List<Int32> internalPairs in previousInternalPairs) {
                        List<Brick> previousPlayerSetBricks = TmpPlayerSet.GameBricks.Bricks;
                        if(internalPairs != null) {
                            previousPlayerSetBricks = TmpPlayerSet.RemoveByPosition(internalPairs);
                            internalPairs.Insert(0, position);
                            nameScansResult[actingPlayer].Pairs.Add(internalPairs);
                            if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                                return TmpPlayerSet;
                            }
                            TmpPlayerSet = ScanPair(TmpPlayerSet);
                        } else {
                            TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                        }
                        if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                            return TmpPlayerSet;
                        }
                        TmpPlayerSet = ScanChow(TmpPlayerSet);
                        if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                            return TmpPlayerSet;
                        }
                        if(internalPairs != null) {
                            TmpPlayerSet.GameBricks.Bricks = previousPlayerSetBricks;
                            nameScansResult[actingPlayer].RemovePair(internalPairs);
                        }
                        if(TmpPlayerSet.GameBricks.Bricks.Count != (iterationPlayerSet.GameBricks.Bricks.Count - 1)) {
                            TmpPlayerSet.GameBricks.Bricks.RemoveAt(position);
                        }
                    }
                    if(TmpPlayerSet.GameBricks.Bricks.Count < iterationPlayerSet.GameBricks.Bricks.Count) {
                        TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                    }
                }
            }
            return TmpPlayerSet;
        }
        /// <summary>
        /// Last level: tries every chow option checkChow offers for each brick, recursing for
        /// further chows. There is no option of skipping the brick and no lower level, so a brick
        /// that fits no chow makes the branch fail.
        /// </summary>
        private PlayerSet ScanChow(PlayerSet TmpPlayerSet) {
            List<List<Int32>> previousInternalChows = new List<List<Int32>>();
            PlayerSet iterationPlayerSet = TmpPlayerSet.Copy("chow", "chow");
            foreach(Brick b in iterationPlayerSet.GameBricks.Bricks) {
                if(TmpPlayerSet.GameBricks.Bricks.Contains(b)) {
                    Int32 position = TmpPlayerSet.GameBricks.Bricks.IndexOf(b);
                    TmpPlayerSet.GameBricks.Bricks.RemoveAt(position);
                    previousInternalChows.Clear();
                    List<List<Int32>> currentChows = checkChow(TmpPlayerSet, b, true);
                    if(currentChows != null) {
                        foreach(List<Int32> item in currentChows) {
                            previousInternalChows.Add(item);
                        }
                    }
                    // No chow with this brick: it goes straight back.
                    if(previousInternalChows.Count == 0) {
                        TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                    }
                    foreach(List<Int32> internalChows in previousInternalChows) {
                        List<Brick> previousPlayerSetBricks = TmpPlayerSet.GameBricks.Bricks;
                        if(internalChows != null) {
                            previousPlayerSetBricks = TmpPlayerSet.RemoveByPosition(internalChows);
                            internalChows.Insert(0, position);
                            nameScansResult[actingPlayer].Chows.Add(internalChows);
                            if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                                return TmpPlayerSet;
                            }
                            TmpPlayerSet = ScanChow(TmpPlayerSet);
                        } else {
                            TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                        }
                        if(TmpPlayerSet.GameBricks.Bricks.Count == 0) {
                            return TmpPlayerSet;
                        }
                        // A chow branch that did not empty the list: bricks and the group are
                        // undone before the next option.
                        if(internalChows != null) {
                            TmpPlayerSet.GameBricks.Bricks = previousPlayerSetBricks;
                            nameScansResult[actingPlayer].RemoveChow(internalChows);
                        }
                    }
                    if(TmpPlayerSet.GameBricks.Bricks.Count < iterationPlayerSet.GameBricks.Bricks.Count) {
                        TmpPlayerSet.GameBricks.Bricks.Insert(position, b);
                    }
                }
            }
            return TmpPlayerSet;
        }
        /// <summary>
        /// Set by the two-argument compose and cleared by the other; tells callers whether the last
        /// request was a self-declared combination.
        /// </summary>
        private Boolean isConcealed = false;
        public Boolean IsConcealed {
            get { return isConcealed; }
            set { isConcealed = value; }
        }
        /// <summary>
        /// True when the last compose returned chow options instead of a decision.
        /// </summary>
        private Boolean isMultipleChow = false;
        public Boolean IsMultipleChow {
            get { return isMultipleChow; }
            set { isMultipleChow = value; }
        }
    }
}
