/*
 * Routes game events to the client's windows, and each public method updates the main form, start
 * form, wind form, score form or chow selector. Most methods check mainForm.InvokeRequired and,
 * when it is true, run their body through mainForm.Invoke, so controls are touched only on the
 * thread that created the main form. The else branch repeats the same body for calls already on
 * that thread. The main form's seat visualizers, active-brick view and used pile are shared state;
 * StartRound, RemovePlayer and the shutdown and leave reactions reset them together. Show and Hide
 * pick a window by a name string, and Show replaces a disposed window with a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TheThreeDragons {
	public class FormManager {
		private MainForm mainForm;
		private StartForm startForm;
		private WindForm windForm;
		private ScoreForm scoreForm;
		private ChowSelector chowSelector;

		/// <summary>
		/// This constructor leaves the wind form, score form and chow selector null, so methods
		/// that use those windows need the five-argument constructor.
		/// </summary>
		public FormManager(MainForm mf, StartForm sf) {
			mainForm = mf; startForm = sf;
		}

		public ScoreForm Scores {
			get {
				return scoreForm;
			}
		}

		public ChowSelector ChowsForm {
			get {
				return chowSelector;
			}
		}

		/// <summary>
		/// ActiveBrick and MyBricks pass through to the main form's views and hold no reference of
		/// their own.
		/// </summary>
		public ActiveBrickVisualizer ActiveBrick {
			get {
				return mainForm.ActiveBrick;
			}
		}

		public PlayerSetVisualizer MyBricks {
			get {
				return mainForm.MyBricks;
			}
		}

		public FormManager(MainForm mf, StartForm sf, WindForm wf, ScoreForm scf, ChowSelector chs) {
			mainForm = mf; startForm = sf; windForm = wf; scoreForm = scf;
			chowSelector = chs;
		}

		/// <summary>
		/// The selector gets the candidate chows, each a list of bricks, before it is shown, so it
		/// opens with the current choices.
		/// </summary>
		public void ShowChows(List<List<Brick>> chows) {
			if (mainForm.InvokeRequired)
				mainForm.Invoke(new MethodInvoker(() => {
					chowSelector.Chows = chows;
					chowSelector.Show();
				}));
			else {
				chowSelector.Chows = chows;
				chowSelector.Show();
			}
		}

		/// <summary>
		/// An unknown name leaves form as the unshown Form created here, so the call hides nothing
		/// that is on screen.
		/// </summary>
		public void Hide(string formName) {
			Form form = new Form();
			if (formName == "WindForm") form = windForm;
			else if (formName == "StartForm") form = startForm;
			else if (formName == "ScoreForm") form = scoreForm;
			else if (formName == "ChowSelector") form = chowSelector;
			if (mainForm.InvokeRequired)
				mainForm.Invoke(new MethodInvoker(() => {
					form.Visible = false;
				}));
			else form.Visible = false;
		}

		public void SetRoundsCount(int rnd) {
			if (mainForm.InvokeRequired)
				mainForm.Invoke(new MethodInvoker(() => {
					scoreForm.Rounds = rnd;
				}));
			else {
				scoreForm.Rounds = rnd;
			}
		}



		public void SetRoundScores(Dictionary<string, Dictionary<string, string>> data) {

			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				scoreForm.SetData(data);
			}));
			else {
				scoreForm.SetData(data);
			}
		}

		/// <summary>
		/// The count arrives as text, so "84" is shown as "Bricks in a Wall: 84".
		/// </summary>
		public void setWallCount(string cnt) {
			if (mainForm.InvokeRequired)
				mainForm.Invoke(new MethodInvoker(() => {
					mainForm.WallLabel.Text = "Bricks in a Wall: " + cnt;
				}));
			else {
				mainForm.WallLabel.Text = "Bricks in a Wall: " + cnt;
			}
		}

		/// <summary>
		/// Turns off concealed-hand actions, shows every seat's hand face up, clears each seat's
		/// turn flag and brings up the score form.
		/// </summary>
		public void EndRound() {
			if (mainForm.InvokeRequired)
				mainForm.Invoke(new MethodInvoker(() => {
					mainForm.ConcealedEnabled(false);

					foreach (PlayerSetVisualizer p in mainForm.Sets) {
						p.GameBricksOpened = true;
						p.IsPlayed = false;
						scoreForm.Show();
					}
				}));
			else {
				mainForm.ConcealedEnabled(false);

				foreach (PlayerSetVisualizer p in mainForm.Sets) {
					p.GameBricksOpened = true;
					p.IsPlayed = false;
					scoreForm.Show();
				}
			}
		}

		/// <summary>
		/// A disposed window is replaced by a new instance, which is stored for the later calls.
		/// </summary>
		public void Show(string formName) {
			Form form = new Form();
			if (formName == "WindForm") {
				form = windForm; if (form.IsDisposed) form = windForm = new WindForm(mainForm);
			} else if (formName == "StartForm") {
				form = startForm; if (form.IsDisposed) form = startForm = new StartForm(mainForm);
			} else if (formName == "ScoreForm") {
				form = scoreForm; if (form.IsDisposed) form = scoreForm = new ScoreForm();
			} else if (formName == "ChowSelector") {
				form = chowSelector; if (form.IsDisposed) form = chowSelector = new ChowSelector();
			}
			// A hidden window is shown; a window that is already visible is only focused and not
			// shown again.
			if (!form.Visible)
				if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => form.Show()));
				else form.Show();
			else
				if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => form.Focus()));
				else form.Focus();
		}

		/// <summary>
		/// All four lists are read by seat position in mainForm.Sets, so each needs an entry for
		/// every seat. Only seat 0's hand is passed as opened, so only that hand is shown face up.
		/// </summary>
		public void ShowPlayerSets(List<string> _names, List<string> _winds, List<List<Brick>> _gameBricks, List<List<Brick>> _openBricks) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				int i = 0;
				bool opened = false;
				foreach (PlayerSetVisualizer psv in mainForm.Sets) {
					if (i == 0) opened = true; else opened = false;
					psv.SetData(_gameBricks[i], _openBricks[i], _names[i], _winds[i], false, opened);
					i++;
				}
				// The score table's tabs take the seats' names.
				List<string> names = new List<string>();
				foreach (PlayerSetVisualizer psv in mainForm.Sets) {
					names.Add(psv.Player);
				}
				scoreForm.Players = names;
			}));
			else {
				int i = 0;
				bool opened = false;
				foreach (PlayerSetVisualizer psv in mainForm.Sets) {
					if (i == 0) opened = true; else opened = false;
					psv.SetData(_gameBricks[i], _openBricks[i], _names[i], _winds[i], false, opened);
					i++;
				}
				List<string> names = new List<string>();
				foreach (PlayerSetVisualizer psv in mainForm.Sets) {
					names.Add(psv.Player);
				}
				scoreForm.Players = names;
			}
		}

		public void PlayersCollected() {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				startForm.PlayersCollected();
			}));
			else startForm.PlayersCollected();
		}
		/// <summary>
		/// These three methods each forward a single start-form call, marshalled the same way as
		/// the rest.
		/// </summary>
		public void AddPlayer(string plname) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => startForm.AddPlayer(plname)));
			else startForm.AddPlayer(plname);
		}
		public void JoinMessage(string message) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => startForm.StatusText(message)));
			else startForm.StatusText(message);
		}
		public void StartComponentsEnabled(bool flag) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => startForm.StartComponentsEnabled(flag)));
			else startForm.StartComponentsEnabled(flag);
		}

		/// <summary>
		/// Returns the client to its pre-game state after the server goes away. It re-enables the
		/// start controls, empties the join list, clears every seat, removes the active brick and
		/// empties the used pile.
		/// </summary>
		public void ShutDownReaction() {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				mainForm.ConcealedEnabled(false);

				startForm.StartComponentsEnabled(true);
				startForm.ClearJoinList();
				startForm.StatusText("Server offline");
				foreach (PlayerSetVisualizer psv in mainForm.Sets) {
					psv.Clear();
				}
				mainForm.ActiveBrick.RemoveBrick();
				mainForm.Used.Clear();
			}));
			else {
				mainForm.ConcealedEnabled(false);

				startForm.StartComponentsEnabled(true);
				startForm.ClearJoinList();
				startForm.StatusText("Server offline");
				foreach (PlayerSetVisualizer psv in mainForm.Sets) psv.Clear();
				mainForm.ActiveBrick.RemoveBrick();
				mainForm.Used.Clear();
			}
		}

		/// <summary>
		/// Sets the labels, so ("3", "East") gives "Round: #3" and "Round Wind: East". It then
		/// hides the wind, start and score windows and clears every seat, the active brick and the
		/// used pile.
		/// </summary>
		public void StartRound(string _round, string _wind) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				mainForm.RoundLabel.Text = "Round: #" + _round; mainForm.WindLabel.Text = "Round Wind: " + _wind;
				windForm.Visible = false; startForm.Visible = false; scoreForm.Visible = false;
				foreach (PlayerSetVisualizer psv in mainForm.Sets) psv.Clear();
				mainForm.ActiveBrick.RemoveBrick();
				mainForm.Used.Clear();
			}));
			else {
				mainForm.RoundLabel.Text = "Round: #" + _round; mainForm.WindLabel.Text = "Round Wind: " + _wind;
				windForm.Visible = false; startForm.Visible = false; scoreForm.Visible = false;
				foreach (PlayerSetVisualizer psv in mainForm.Sets) psv.Clear();
				mainForm.ActiveBrick.RemoveBrick();
				mainForm.Used.Clear();
			}
		}

		/// <summary>
		/// Does the same reset as ShutDownReaction and differs only in the status text.
		/// </summary>
		public void LeaveGameReaction() {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				mainForm.ConcealedEnabled(false);

				startForm.StartComponentsEnabled(true);
				startForm.ClearJoinList();
				startForm.StatusText("Disconnected from the server");
				foreach (PlayerSetVisualizer psv in mainForm.Sets) {
					psv.Clear();
				}
				mainForm.ActiveBrick.RemoveBrick();
				mainForm.Used.Clear();
			}));
			else {
				mainForm.ConcealedEnabled(false);

				startForm.StartComponentsEnabled(true);
				startForm.ClearJoinList();
				startForm.StatusText("Disconnected from the server");
				foreach (PlayerSetVisualizer psv in mainForm.Sets) psv.Clear();
				mainForm.ActiveBrick.RemoveBrick();
				mainForm.Used.Clear();
			}
		}

		/// <summary>
		/// Marks the named seat as the one to move, and every other seat loses the flag. When
		/// _brick is not empty, it is parsed and added to that seat's hand.
		/// </summary>
		public void setTurn(string name, string _brick) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				mainForm.PlayerLabel.Text = "Player: " + name;
				foreach (PlayerSetVisualizer p in mainForm.Sets) {
					if (p.Player == name) {
						p.IsPlayed = true;
						if (!_brick.Equals("")) p.AddGameBrick(Brick.Parse(_brick));

					} else p.IsPlayed = false;
					// This runs on every pass, but the last pass comes after every flag is set.
					// Concealed actions therefore end up enabled only when the local player's seat
					// is the one to move.
					if (MyBricks.IsPlayed) mainForm.ConcealedEnabled(true); else mainForm.ConcealedEnabled(false);
				}
			}));
			else {
				mainForm.PlayerLabel.Text = "Player: " + name;
				foreach (PlayerSetVisualizer psv in mainForm.Sets) {
					if (psv.Player == name) {
						psv.IsPlayed = true;
						if (!_brick.Equals("")) psv.AddGameBrick(Brick.Parse(_brick));

					} else psv.IsPlayed = false;
					if (MyBricks.IsPlayed) mainForm.ConcealedEnabled(true); else mainForm.ConcealedEnabled(false);
				}
			}
		}

		/// <summary>
		/// Returns the first seat whose Player equals name, or null. SetActiveBrick and
		/// UpdatePlayerSet use the result without a null check, so the name they pass must match a
		/// seat.
		/// </summary>
		private PlayerSetVisualizer getPlayerSet(string name) {
			foreach (PlayerSetVisualizer psv in mainForm.Sets) {
				if (psv.Player == name) return psv;
			}
			return null;
		}

		/// <summary>
		/// Shows a discarded brick. Concealed actions turn off, the discarder's hand becomes
		/// inactive and loses that brick, and the brick goes into the active view under the
		/// discarder's name.
		/// </summary>
		public void SetActiveBrick(string name, string brick) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				mainForm.ConcealedEnabled(false);
				getPlayerSet(name).GameBricksActive = false;
				getPlayerSet(name).RemoveGameBrick(brick);

				// Выставить скрытое/открытое меню действий в зависимости от того, я это ходил или нет
				if (mainForm.MyBricks.Player == name) mainForm.ActiveBrick.ShowMenu = false; else mainForm.ActiveBrick.ShowMenu = true;

				mainForm.ActiveBrick.AddBrick(brick, name);
			}));
			else {
				mainForm.ConcealedEnabled(false);
				getPlayerSet(name).GameBricksActive = false;
				getPlayerSet(name).RemoveGameBrick(brick);
				if (mainForm.MyBricks.Player == name) mainForm.ActiveBrick.ShowMenu = false; else mainForm.ActiveBrick.ShowMenu = true;
				mainForm.ActiveBrick.AddBrick(brick, name);
			}
		}

		public void RemovePlayer(string name) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				startForm.RemovePlayer(name);
				startForm.StatusText(name + " left the game");
				foreach (PlayerSetVisualizer psv in mainForm.Sets) psv.Clear();
				mainForm.ActiveBrick.RemoveBrick();
				mainForm.Used.Clear();
			}));
			else {
				startForm.RemovePlayer(name);
				startForm.StatusText(name + " left the game");
				foreach (PlayerSetVisualizer psv in mainForm.Sets) psv.Clear();
				mainForm.ActiveBrick.RemoveBrick();
				mainForm.Used.Clear();
			}
		}

		/// <summary>
		/// cmd[0] is skipped and the next eight entries are four name/wind pairs, so cmd[1]="p1",
		/// cmd[2]="East" maps p1 to East. The local player's pair also sets its Wind. A repeated
		/// name makes Dictionary.Add throw, and fewer than nine entries throw on indexing. This
		/// method calls windForm directly, without the Invoke check.
		/// </summary>
		public void RollDone(List<string> cmd) {
			Dictionary< string,string> data = new Dictionary< string, string>();
			for (int i = 0; i < 4; i++) {
				data.Add(cmd[i * 2 + 1], cmd[i * 2 + 2]);
				if (cmd[i * 2 + 1].Equals(mainForm.client.Player.Name)) mainForm.client.Player.Wind = cmd[i * 2 + 2];
			}
			windForm.RollDone(data);
			}

		/// <summary>
		/// The box is modal and titled "Error", and it is raised on the main form's thread.
		/// </summary>
		public void ShowErrorBox(string message) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				MessageBox.Show(message, "Error");
			}));
			else {
				MessageBox.Show(message, "Error");

			}
		}

		/// <summary>
		/// Moves the brick in the active view onto the used pile and then clears the view; nothing
		/// happens when no brick is active.
		/// </summary>
		public void DisposeActiveBrick() {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				if (mainForm.ActiveBrick.getBrick() != null) {
					mainForm.Used.AddBrick(mainForm.ActiveBrick.getBrick());
					mainForm.ActiveBrick.RemoveBrick();
				}
			}));
			else {
				if (mainForm.ActiveBrick.getBrick() != null) {
					mainForm.Used.AddBrick(mainForm.ActiveBrick.getBrick());
					mainForm.ActiveBrick.RemoveBrick();
				}
			}
		}

		/// <summary>
		/// Moves each listed brick from the named seat's hand to its open bricks. It then clears
		/// the active view, and the brick in that view is not added to the used pile here.
		/// </summary>
		public void UpdatePlayerSet(String _name, List<Brick> _bricks) {
			if (mainForm.InvokeRequired) mainForm.Invoke(new MethodInvoker(() => {
				PlayerSetVisualizer psv = getPlayerSet(_name);
				foreach (Brick b in _bricks) {
					psv.RemoveGameBrick(b);
					psv.AddOpenBrick(b);
				}
				if (mainForm.ActiveBrick.getBrick() != null) mainForm.ActiveBrick.RemoveBrick();
			}));
			else {
				PlayerSetVisualizer psv = getPlayerSet(_name);
				foreach (Brick b in _bricks) {
					psv.RemoveGameBrick(b);
					psv.AddOpenBrick(b);
				}
				if (mainForm.ActiveBrick.getBrick() != null) mainForm.ActiveBrick.RemoveBrick();
			}
		}
	}
}
