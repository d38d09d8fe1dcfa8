/*
 * Replays a stream of order-book history rows through GroupBests, which turns best-price rows into
 * per-side price level records, and tests several rule-based predictions of the next level move
 * against what followed. Each public run method enumerates the whole stream itself and hands every
 * row to GroupBests before reading the level lists and bests rows it has filled. A new level is
 * detected when the current level number differs from the one last seen. run_over_mbp_prob keeps a
 * sliding-window transition matrix and state vector of level types, run_over_mbp_time watches size
 * drops inside a level, run_over_mbp_payup watches the bid/ask size imbalance, and run_over_mbo
 * scores order-size histogram features. Results are either counted in a PredictionStat or appended
 * to list fields that persist between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api;

namespace briribex.history
{
	/// <summary>
	/// Ask and bid state is kept side by side; the matrix and vector fields are written only from
	/// the probability run, while the two result lists are filled by the time and payup runs and
	/// are never cleared, so repeated calls append to them.
	/// </summary>
	public class Prediction
	{
		/// <summary>
		/// Size bound used by size_prediction against a level's latest size, and by
		/// mbo_top_orders_prediction as its first_bin_count limit.
		/// </summary>
		private const int max_threshold = 100;
		/// <summary>
		/// Lower size bound in size_prediction; run_over_mbp_payup also uses it as the length of
		/// its row-thinning cycle.
		/// </summary>
		private const int min_threshold = 10;

		/// <summary>
		/// Share of a level's peak size that must be lost before time_prediction signals; if left
		/// null the lifted comparison is false, so no time signal is ever raised.
		/// </summary>
		private readonly double? _drop_threshold;
		private readonly double? _imbalance_time;
		/// <summary>
		/// Minimum imbalance ratio (0 to 1) for payup_prediction; null makes the comparison false
		/// and disables payup signals.
		/// </summary>
		private readonly double? _imbalance_criteria;
		/// <summary>
		/// Number of level entries in the sliding window used for the transition statistics; with
		/// the default 0 the window is never considered ready.
		/// </summary>
		private readonly int _t_matrix_calc_window_size;
		/// <summary>
		/// Rows as exposed by GroupBests; every run method enumerates this from the start.
		/// </summary>
		private readonly IEnumerable<HistoryRow> _data_stream;
		/// <summary>
		/// Level records produced by GroupBests, one per price level on each side; the run loops
		/// check their Count after each row to see how many levels exist so far.
		/// </summary>
		private readonly List<LevelInfo> _asks_info;
		private readonly List<LevelInfo> _bids_info;
		/// <summary>
		/// Best-quote rows; a level's k-th row is read at its row_num plus k, so the loops presume
		/// each row inside a level appended one entry here.
		/// </summary>
		private readonly List<BestsRowMbp> _bests_mbp;
		private readonly List<BestsRowMbo> _bests_mbo;
		private readonly GroupBests _group_bests;
		/// <summary>
		/// Filled by run_over_mbp_time and returned by reference through get_time_predictions.
		/// </summary>
		private readonly List<TimePrediction> _time_predictions;
		private readonly List<PayupPrediction> _payup_predictions;
		/// <summary>
		/// Percentage of stream rows that run_over_mbp_payup skips, from 0 to 100.
		/// </summary>
		private readonly double _lost_ticks_percent;

		/// <summary>
		/// Row index is the "from" level type and column the "to" type, each as its LevelType value
		/// minus 1, so LevelType.None has no row or column.
		/// </summary>
		private double[,] _t_matrix_ask = new double[4, 4];
		private double[,] _t_matrix_bid = new double[4, 4];

		/// <summary>
		/// Share of each level type among the last window of level entries, indexed the same way as
		/// the matrix rows.
		/// </summary>
		private double[] _state_vector_ask = { 0, 0, 0, 0 };
		private double[] _state_vector_bid = { 0, 0, 0, 0 };

		public Prediction(IEnumerable<HistoryRow> data_stream, SourceType source_type, string file_name = "",
			double? drop_threshold = null, int t_matrix_calc_window_size = 0, double? imbalance_criteria = null, double? imbalance_time = null, double lost_ticks_percent = 0)
		{
			// GroupBests is built first because every list field below is taken from it; the other
			// arguments are only stored for the run methods.
			_group_bests = new GroupBests(data_stream, source_type, file_name);
			_data_stream = _group_bests.data_stream;
			_asks_info = _group_bests.asks_info;
			_bids_info = _group_bests.bids_info;
			_bests_mbo = _group_bests.bests_mbo;
			_bests_mbp = _group_bests.bests_mbp;
			_drop_threshold = drop_threshold;
			_imbalance_time = imbalance_time;
			_imbalance_criteria = imbalance_criteria;
			_lost_ticks_percent = lost_ticks_percent;
			_t_matrix_calc_window_size = t_matrix_calc_window_size;
			_time_predictions = new List<TimePrediction>();
			_payup_predictions = new List<PayupPrediction>();
		}

		/// <summary>
		/// Returns the live list, not a copy, so callers see entries added by later
		/// run_over_mbp_time calls.
		/// </summary>
		public List<TimePrediction> get_time_predictions()
		{
			return _time_predictions;
		}

		/// <summary>
		/// Builds the first transition matrix and state vector for one side once at least
		/// calc_period_length levels exist, and returns the window size to use from then on, or 0
		/// meaning "not ready, try again on a later row". With a calc_period_length of 0 the count
		/// test always passes but 0 is still returned, so the caller recomputes on every row.
		/// </summary>
		private int initial_calc_t_matrix_and_vector(QuoteSide side, int calc_period_length)
		{
			// Stays 0 when the side has too few levels, which the caller treats as uninitialised.
			int matrix_calc_window_size = 0;
			switch (side)
			{
				case QuoteSide.Ask:
					if (_asks_info.Count >= calc_period_length)
					{
						matrix_calc_window_size = calc_period_length;
						// The first computation covers every level recorded so far, from index 0
						// to Count, not just the last calc_period_length entries.
						_t_matrix_ask = full_update_t_matrix(_asks_info, 0, _asks_info.Count);
						_state_vector_ask = full_update_state_vector(_asks_info, 0, _asks_info.Count);
					}

					break;
				case QuoteSide.Bid:
					if (_bids_info.Count >= calc_period_length)
					{
						matrix_calc_window_size = calc_period_length;
						_t_matrix_bid = full_update_t_matrix(_bids_info, 0, _bids_info.Count);
						_state_vector_bid = full_update_state_vector(_bids_info, 0, _bids_info.Count);
					}

					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(side), side, null);
			}

			return matrix_calc_window_size;
		}

		/// <summary>
		/// Fills a 4x4 matrix with the conditional probability of each ordered pair of non-None
		/// level types over rows start_row to end_row of test_info, computed by
		/// Probability.count_cond_prob.
		/// </summary>
		private double[,] full_update_t_matrix(List<LevelInfo> test_info, int start_row, int end_row)
		{
			double[,] t_matrix = new double[4, 4];

			//Нужно попарно посчитать вероятность перехода для 4-х состояний рынка 
			Log.assert(Enum.GetValues(typeof(LevelType)).Length == 5);
			// The assertion pins LevelType at five values, None plus four states, which is what
			// lets the four states fit a 4x4 array after subtracting 1.
			foreach (LevelType first_part in Enum.GetValues(typeof(LevelType)))
			{
				if (first_part == LevelType.None)
					continue;
				int first_part_int = (int)first_part; //смотрим на строку t_maxtix, каждая строка – вероятность перехода в другие состояния
				foreach (LevelType second_part in Enum.GetValues(typeof(LevelType)))
				{
					if (second_part == LevelType.None)
						continue;
					int second_part_int = (int)second_part; //смотрим на столбец t_maxtix, каждый эл-т столбца – вероятность перехода в другое состояние
					// Subtracting 1 maps the four non-None values 1 to 4 onto array indexes 0 to
					// 3.
					t_matrix[first_part_int - 1, second_part_int - 1] =
						Probability.count_cond_prob(test_info, start_row, end_row, first_part, second_part); //вероятность перехода
				}
			}

			return t_matrix;
		}

		/// <summary>
		/// Returns the share of each non-None level type in rows start_row to end_row of test_info,
		/// from Probability.count_prob; a null list gives the all-zero vector.
		/// </summary>
		private double[] full_update_state_vector(List<LevelInfo> test_info, int start_row, int end_row)
		{
			double[] state_vector = { 0, 0, 0, 0 };

			Log.assert(Enum.GetValues(typeof(LevelType)).Length == 5);
			foreach (LevelType par in Enum.GetValues(typeof(LevelType)))
			{
				int par_int = (int)par;
				// The index is read before this test, but it is only used after the None check has
				// passed.
				if (par == LevelType.None || test_info == null)
					continue;
				state_vector[par_int - 1] =
					Probability.count_prob(test_info, start_row, end_row, par); //вероятность в этом состоянии
			}
			return state_vector;
		}

		/// <summary>
		/// Element-wise difference of two matrices; the result is square with the first dimension
		/// of matrix_1, e.g. {{3,1},{0,2}} minus {{1,1},{0,1}} gives {{2,0},{0,1}}.
		/// </summary>
		private double[,] matrix_diff(double[,] matrix_1, double[,] matrix_2)
		{
			int length_1 = matrix_1.GetLength(0);
			int length_2 = matrix_1.GetLength(0);
			Log.assert(length_1 == length_2);
			double[,] res_matrix = new double[length_1, length_1];
			for (int i = 0; i < length_1; i++)
			{
				for (int j = 0; j < length_1; j++)
				{
					res_matrix[i, j] = matrix_1[i, j] - matrix_2[i, j];
				}
			}

			return res_matrix;
		}

		/// <summary>
		/// Element-wise difference of two equal-length vectors, e.g. {0.5, 0.5} minus {0.2, 0.3}
		/// gives {0.3, 0.2}.
		/// </summary>
		private double[] vector_diff(double[] vector_1, double[] vector_2)
		{
			int length = vector_1.GetLength(0);
			int length_2 = vector_2.GetLength(0);
			Log.assert(length == length_2);
			double[] res = new double[length];
			for (int i = 0; i < length; i++)
			{
				res[i] = vector_1[i] - vector_2[i];
			}

			return res;
		}

		/// <summary>
		/// Slides one side's transition matrix forward by one level entry: the transition into the
		/// newest entry is added and the transition leaving the entry that drops out of the window
		/// is removed. It reads the state vector, so run_over_mbp_prob calls
		/// incremental_update_state_vector just before this and each increment uses the
		/// already-slid probabilities.
		/// </summary>
		private void incremental_update_t_matrix(QuoteSide side, int matrix_calc_window_size)
		{
			switch (side)
			{
				case QuoteSide.Ask:
					// Count must exceed the window, which also guarantees Count is at least 2 and
					// that index Count - (window + 1) is not negative.
					if (matrix_calc_window_size < _asks_info.Count)
					{
						// получаем позиции(2 штуки) для которых нужно обновить матрицу переходов
						LevelType last_lvl_type =
							AnalyzeBests.get_lev_type(_asks_info[_asks_info.Count - 1]); // последняя позиция
						int last_lvl_type_int = (int)last_lvl_type;

						LevelType
							previous_last_lvl_type =
								AnalyzeBests.get_lev_type(_asks_info[
									_asks_info.Count - 2]); // последняя позиция пред. итерации (перед последней)
						// A transition weighs 1/(p*w), i.e. one occurrence out of the p*w
						// occurrences of the "from" type in a window of w entries: w = 100 and p =
						// 0.2 give 20 occurrences, so one new transition adds 0.05. A p of 0 makes
						// this double division infinite.
						int previous_last_lvl_type_int = (int)previous_last_lvl_type;
						// обновляем правую матрицу
						if (previous_last_lvl_type != LevelType.None && last_lvl_type != LevelType.None)
						_t_matrix_ask[previous_last_lvl_type_int - 1, last_lvl_type_int - 1] +=
							1.0 / (_state_vector_ask[previous_last_lvl_type_int - 1] * matrix_calc_window_size);

						// обновляем левую матрицу
						LevelType left_lvl_type =
							AnalyzeBests.get_lev_type(_asks_info[
								_asks_info.Count - (matrix_calc_window_size + 1)]); // взял самый левый из матрицы
						// If the leaving entry has no type, no transition from it was ever
						// counted, so nothing is removed.
						if (left_lvl_type != LevelType.None)
						{
							// The entry that followed the leaving one, still inside the window, is
							// the "to" side of the transition being removed.
							LevelType before_left_level_type = AnalyzeBests.get_lev_type(_asks_info[
								_asks_info.Count - matrix_calc_window_size]); // стоящий перед ним по горизонтали

							// The removal below uses the same 1/(p*w) weight as the addition,
							// taken against the leaving entry's type.
							int left_lvl_type_int = (int)left_lvl_type;
							int before_left_level_type_int = (int)before_left_level_type;

							// обновляем соотвествующий элемент левой матрицы
							if (before_left_level_type != LevelType.None)
							_t_matrix_ask[left_lvl_type_int - 1, before_left_level_type_int - 1] -=
								1.0 / (_state_vector_ask[left_lvl_type_int - 1] * matrix_calc_window_size);
						}
					}

					break;
				case QuoteSide.Bid:
					// Mirrors the ask branch using _bids_info, the bid matrix and the bid state
					// vector.
					if (matrix_calc_window_size < _bids_info.Count)
					{
						LevelType lvl_type = AnalyzeBests.get_lev_type(_bids_info[_bids_info.Count - 1]);
						LevelType previous_lvl_type =
							AnalyzeBests.get_lev_type(_bids_info[
								_bids_info.Count - 2]); // последняя позиция пред. итерации (перед последней)

						int lvl_type_int = (int)lvl_type;
						int previous_lvl_type_int = (int)previous_lvl_type;

						// Adds the newest bid transition with the same 1/(p*w) weight as the ask
						// side.
						if (previous_lvl_type != LevelType.None && lvl_type != LevelType.None)
						_t_matrix_bid[previous_lvl_type_int - 1, lvl_type_int - 1] +=
							1.0 / (_state_vector_bid[previous_lvl_type_int - 1] * matrix_calc_window_size);
						// Oldest bid entry, now leaving the window.
						LevelType left_lvl_type =
							AnalyzeBests.get_lev_type(_bids_info[
								_bids_info.Count - (matrix_calc_window_size + 1)]); //взял самый левый из матрицы
						// Both ends must have a type before the outgoing transition is subtracted.
						if (left_lvl_type != LevelType.None)
						{
							LevelType left_lvl_type_before =
								AnalyzeBests.get_lev_type(_bids_info[
									_bids_info.Count - matrix_calc_window_size]); // стоящий перед ним по горизонтали

							int left_lvl_type_int = (int)left_lvl_type;
							int left_lvl_type_before_int = (int)left_lvl_type_before;

							// обновляем соотвествующий элемент левой матрицы
							if (left_lvl_type_before != LevelType.None)
							_t_matrix_bid[left_lvl_type_int - 1, left_lvl_type_before_int - 1] -=
								1.0 / (_state_vector_bid[left_lvl_type_int - 1] * matrix_calc_window_size);
						}
					}

					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(side), side, null);
			}
		}

		/// <summary>
		/// Slides one side's state vector by one entry: the newest level's type gains 1/w and the
		/// type of the entry leaving the window loses 1/w, so with w = 50 each entry is worth 0.02
		/// and the shares keep the same total.
		/// </summary>
		private void incremental_update_state_vector(QuoteSide side, int matrix_calc_window_size)
		{
			switch (side)
			{
				case QuoteSide.Ask:
					// Only runs once more levels exist than the window holds, so the leaving index
					// is valid.
					if (matrix_calc_window_size < _asks_info.Count)
					{
						//обновляем вектор состояний
						LevelType lvl_type =
							AnalyzeBests.get_lev_type(_asks_info[_asks_info.Count - 1]); //позиция последней в массиве

						int lvl_type_int = (int)lvl_type;
						// Entries of type None shift no share.
						if (lvl_type != LevelType.None)
							_state_vector_ask[lvl_type_int - 1] += 1.0 / matrix_calc_window_size;

						//	ображаем самую левую на 1/размерСкольз окна
						//взял самый левый из матрицы
						LevelType left_lvl_type =
							AnalyzeBests.get_lev_type(_asks_info[_asks_info.Count - (matrix_calc_window_size + 1)]);

						// The leaving entry sits one position before the current window of w
						// entries.
						if (left_lvl_type != LevelType.None)
						{
							lvl_type_int = (int)left_lvl_type;
							_state_vector_ask[lvl_type_int - 1] -= 1.0 / matrix_calc_window_size;
						}
					}

					break;
				case QuoteSide.Bid:
					// Same sliding update for the bid side.
					if (matrix_calc_window_size < _bids_info.Count)
					{
						//обновляем вектор состояний
						var lvl_type = AnalyzeBests.get_lev_type(_bids_info[_bids_info.Count - 1]);
						int lvl_type_int = (int)lvl_type;
						if (lvl_type != LevelType.None)
							_state_vector_bid[lvl_type_int - 1] += 1.0 / matrix_calc_window_size;
						LevelType left_lvl_type =
							AnalyzeBests.get_lev_type(_bids_info[_bids_info.Count - (matrix_calc_window_size + 1)]);

						if (left_lvl_type != LevelType.None)
						{
							lvl_type_int = (int)left_lvl_type;
							_state_vector_bid[lvl_type_int - 1] -= 1.0 / matrix_calc_window_size;
						}
					}

					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(side), side, null);
			}
		}

		/// <summary>
		/// Runs the Markov-style prediction: for each side, once enough levels exist, it builds the
		/// transition statistics, then on each level change slides them by one entry, scores the
		/// prediction made at the previous level against the move into the new one, and predicts
		/// again from the newest level's type. Returns the counts of right, wrong and absent
		/// predictions.
		/// </summary>
		public PredictionStat run_over_mbp_prob()
		{
			LevelInfo curr_level_info_ask = new LevelInfo();
			LevelInfo curr_level_info_bid = new LevelInfo();
			int amt_mbp_changes = 0;
			int amt_mbp_changes_bid = 0;
			int amt_mbp_changes_ask = 0;
			// These two are passed to run_mbp_row by reference as row counters it keeps between
			// calls.
			int row_line_ask = 0;
			int row_line_bid = 0;
			int t_m_calc_matrix_line_ask = 0;
			int t_m_calc_matrix_line_bid = 0;
			PredictionType current_prob_prediction_ask = PredictionType.None;
			// -1 matches no real level number, so the first level seen counts as a change.
			int prev_level_num_ask = -1;
			PredictionType current_prob_prediction_bid = PredictionType.None;
			int prev_level_num_bid = -1;
			PredictionStat prob_prediction_stat = new PredictionStat();
			foreach (var row in _data_stream)
			{
				// GroupBests updates the current level records and its lists first; everything
				// below reads the state it leaves.
				_group_bests.run_mbp_row(row, ref amt_mbp_changes_ask, ref curr_level_info_ask,
					ref curr_level_info_bid, ref amt_mbp_changes, ref amt_mbp_changes_bid,
					ref row_line_ask, ref row_line_bid);

				// Rows without a book snapshot change nothing that this loop predicts on.
				if (row.Book != null)
				{
					//prediction
					if (_asks_info.Count != 0)
					{
						// A counter of 0 means the ask statistics are not built yet; the initial
						// call returns the window size once they are.
						if (t_m_calc_matrix_line_ask == 0)
						{
							t_m_calc_matrix_line_ask = initial_calc_t_matrix_and_vector(QuoteSide.Ask,
								_t_matrix_calc_window_size);
							// This skips the rest of the row, including the bid side, so bids are
							// not initialised or updated on any row where the ask initialisation
							// was attempted.
							continue;
						}
						else
						{
							LevelPoint new_point = new LevelPoint();
							// Work happens only when the ask side has moved to a new level, so the
							// window slides once per level rather than once per row.
							if (curr_level_info_ask.level_num != prev_level_num_ask)
							{
								// The state vector must slide before the matrix because the matrix
								// increments divide by the state shares.
								incremental_update_state_vector(QuoteSide.Ask, t_m_calc_matrix_line_ask);
								incremental_update_t_matrix(QuoteSide.Ask, t_m_calc_matrix_line_ask);
								// Remembering the level number keeps this branch from running
								// again until the next level change.
								prev_level_num_ask = curr_level_info_ask.level_num;

								//вызов предсказания для предпоследнего уровня
								check_prob_mbo_prediction(curr_level_info_ask, current_prob_prediction_ask,
									ref prob_prediction_stat);

								//вызов предсказания для последнего уровня
								LevelType curr_level_type =
									AnalyzeBests.get_lev_type(_asks_info[_asks_info.Count - 1]);
								// A None type leaves the previous prediction in place, and that
								// older prediction is then scored at the next level change.
								if (curr_level_type != LevelType.None)
								{
									current_prob_prediction_ask = prob_prediction(curr_level_type);
								}
							}
						}
					}

					//bids
					if (_bids_info.Count != 0)
					{
						// Initialises the bid statistics the same way, but without skipping the
						// rest of the row.
						if (t_m_calc_matrix_line_bid == 0)
						{
							t_m_calc_matrix_line_bid = initial_calc_t_matrix_and_vector(QuoteSide.Bid,
								_t_matrix_calc_window_size);
						}
						else
						{
							LevelPoint new_point = new LevelPoint();
							// Same per-level slide, scoring and new prediction for bids.
							if (curr_level_info_bid.level_num != prev_level_num_bid)
							{
								incremental_update_state_vector(QuoteSide.Bid, t_m_calc_matrix_line_bid);
								incremental_update_t_matrix(QuoteSide.Bid, t_m_calc_matrix_line_bid);
								prev_level_num_bid = curr_level_info_bid.level_num;

								//вызов предсказания для предпоследнего уровня
								check_prob_mbo_prediction(curr_level_info_bid, current_prob_prediction_bid,
									ref prob_prediction_stat);

								//вызов предсказания для последнего уровня
								LevelType curr_level_type =
									AnalyzeBests.get_lev_type(_bids_info[_bids_info.Count - 1]);
								if (curr_level_type != LevelType.None)
								{
									current_prob_prediction_bid = prob_prediction(curr_level_type);
								}
							}
						}
					}
				}
			}

			return prob_prediction_stat;
		}

		/// <summary>
		/// Runs the size-drop prediction: while a level lasts, each row adds a point with its time
		/// since the level began and its size, and time_prediction is checked until it signals,
		/// fixing an order time. When the level ends, a pending order is stored as a TimePrediction
		/// with the level length, the time left after the order and whether the level's next best
		/// was better. A level that is still open when the stream ends is not recorded.
		/// </summary>
		public List<TimePrediction> run_over_mbp_time()
		{
			LevelInfo curr_level_info_ask = new LevelInfo();
			int i_ask = 0;
			LevelInfo curr_level_info_bid = new LevelInfo();
			int i_bid = 0;
			int amt_mbp_changes = 0;
			int amt_mbp_changes_bid = 0;
			int amt_mbp_changes_ask = 0;
			int t_m_calc_matrix_line = 0;
			int t_m_calc_matrix_line_bid = 0;
			int prev_level_num_ask = -1;
			int prev_level_num_bid = -1;
			// DateTime.MinValue means no pending order on that side; only one order per side is
			// pending at a time.
			DateTime payup_order_time_ask = DateTime.MinValue;
			DateTime payup_order_time_bid = DateTime.MinValue;

			foreach (var row in _data_stream)
			{
				_group_bests.run_mbp_row(row, ref amt_mbp_changes, ref curr_level_info_ask, ref curr_level_info_bid,
					ref amt_mbp_changes_ask, ref amt_mbp_changes_bid, ref t_m_calc_matrix_line,
					ref t_m_calc_matrix_line_bid);

				if (row.Book != null)
				{
					//prediction
					if (_asks_info.Count != 0)
					{
						LevelPoint new_level_point = new LevelPoint();
						// Same level as the previous row, so this row is the next offset into the
						// level's bests rows.
						if (curr_level_info_ask.level_num == prev_level_num_ask)
						{
							i_ask++;
							// Offset i_ask counts rows since the level began, so row_num + i_ask
							// is this row's bests entry.
							DateTime row_packet_timestamp_ask = _bests_mbp[curr_level_info_ask.row_num + i_ask].time;
							TimeSpan new_point_time_ask =
								row_packet_timestamp_ask - curr_level_info_ask.s_time;
							new_level_point.r_time = new_point_time_ask.TotalMilliseconds;
							new_level_point.size = _bests_mbp[curr_level_info_ask.row_num + i_ask].ask_size;
							curr_level_info_ask.e_time = row_packet_timestamp_ask;
							// Once an order is pending no further signals are checked until the
							// level ends.
							if (payup_order_time_ask == DateTime.MinValue)
								if (time_prediction(QuoteSide.Ask, curr_level_info_ask) != PredictionType.None)
									payup_order_time_ask = curr_level_info_ask.e_time;
						}
						else
						{
							// The level number has changed; a pending order belongs to the level
							// just left, which is looked up by its number in the GroupBests list.
							if (payup_order_time_ask != DateTime.MinValue && prev_level_num_ask >= 0)
							{
								LevelInfo level_info = _group_bests.asks_info[prev_level_num_ask];
								TimeSpan level_length = level_info.e_time - level_info.s_time;
								TimeSpan time_to_end = level_info.e_time - payup_order_time_ask;
								// For asks the order is right when the level's price is below
								// next_best, i.e. the best ask then moved up; e.g. price 100.25
								// and next_best 100.50 gives true.
								TimePrediction time_prediction = new TimePrediction()
								{
									side = QuoteSide.Ask,
									l_info = level_info,
									order_time = payup_order_time_ask,
									level_length_mls = level_length.TotalMilliseconds,
									time_to_end_mls = time_to_end.TotalMilliseconds,
									correct = (level_info.price < level_info.next_best)
								};
								_time_predictions.Add(time_prediction);
								payup_order_time_ask = DateTime.MinValue;
							}

							// A new level starts its offset at 0, its point list anew and its
							// start time at its first bests row.
							i_ask = 0;
							prev_level_num_ask = curr_level_info_ask.level_num;
							curr_level_info_ask.points = new List<LevelPoint>();
							curr_level_info_ask.s_time = _bests_mbp[curr_level_info_ask.row_num + i_ask].time;
							new_level_point.r_time = 0;
							new_level_point.size = _bests_mbp[curr_level_info_ask.row_num + i_ask].ask_size;
						}

						// The point is added in both branches, so the first point of every level
						// has r_time 0.
						curr_level_info_ask.points.Add(new_level_point);
					}

					//bids
					if (_bids_info.Count != 0)
					{
						LevelPoint new_level_point = new LevelPoint();
						if (curr_level_info_bid.level_num == prev_level_num_bid)
						{
							i_bid++;
							DateTime row_packet_timestamp_bid = _bests_mbp[curr_level_info_bid.row_num + i_bid].time;
							TimeSpan new_point_time_bid =
								row_packet_timestamp_bid - curr_level_info_bid.s_time;
							new_level_point.r_time = new_point_time_bid.TotalMilliseconds;
							new_level_point.size = _bests_mbp[curr_level_info_bid.row_num + i_bid].bid_size;
							curr_level_info_bid.e_time = row_packet_timestamp_bid;
							if (payup_order_time_bid == DateTime.MinValue)
								if (time_prediction(QuoteSide.Bid, curr_level_info_bid) != PredictionType.None)
									payup_order_time_bid = curr_level_info_bid.e_time;
						}
						else
						{
							// Bids mirror asks; an order is right when the bid price is above
							// next_best, i.e. the best bid then moved down.
							if (payup_order_time_bid != DateTime.MinValue && prev_level_num_bid >= 0)
							{
								LevelInfo level_info = _group_bests.bids_info[prev_level_num_bid];
								TimeSpan level_length = level_info.e_time - level_info.s_time;
								TimeSpan time_to_end = level_info.e_time - payup_order_time_bid;
								TimePrediction time_prediction = new TimePrediction()
								{
									side = QuoteSide.Bid,
									l_info = level_info,
									order_time = payup_order_time_bid,
									level_length_mls = level_length.TotalMilliseconds,
									time_to_end_mls = time_to_end.TotalMilliseconds,
									correct = (level_info.price > level_info.next_best)
								};
								_time_predictions.Add(time_prediction);
								payup_order_time_bid = DateTime.MinValue;
							}

							// Resets the bid level state exactly as the ask side does.
							i_bid = 0;
							prev_level_num_bid = curr_level_info_bid.level_num;
							curr_level_info_bid.points = new List<LevelPoint>();
							curr_level_info_bid.s_time = _bests_mbp[curr_level_info_bid.row_num + i_bid].time;
							new_level_point.r_time = 0;
							new_level_point.size = _bests_mbp[curr_level_info_bid.row_num + i_bid].bid_size;
						}

						curr_level_info_bid.points.Add(new_level_point);
					}
				}
			}

			return _time_predictions;
		}
		/// <summary>
		/// Runs the imbalance prediction: after thinning the stream, each book row tracks the
		/// current ask and bid levels, computes (bid_size - ask_size) / (bid_size + ask_size),
		/// stores it on the level of the heavier side and lets payup_prediction set one pending
		/// order. The order is judged when the opposite side's level ends: a Buy order when the ask
		/// level ends and a Sell order when the bid level ends. Returns the accumulated
		/// PayupPrediction list.
		/// </summary>
		public List<PayupPrediction> run_over_mbp_payup()
		{
			LevelInfo curr_level_info_ask = new LevelInfo();
			int i_ask = 0;
			LevelInfo curr_level_info_bid = new LevelInfo();
			int i_bid = 0;
			int amt_mbp_changes = 0;
			int amt_mbp_changes_bid = 0;
			int amt_mbp_changes_ask = 0;
			int t_m_calc_matrix_line = 0;
			int t_m_calc_matrix_line_bid = 0;
			int prev_level_num_ask = -1;
			int prev_level_num_bid = -1;
			DateTime payup_order_time_ask = DateTime.MinValue;
			DateTime payup_order_time_bid = DateTime.MinValue;

			// Position inside the current thinning cycle of rows.
			int rows = 0;

			foreach (var row in _data_stream)
			{
				rows++;
				// Rows beyond 10 * (1 - percent/100) in each cycle of 10 are skipped before
				// reaching GroupBests. With 20 percent the limit is 8: counts 1 to 8 are
				// processed, 9 and 10 are skipped, and the 11th resets to 1 and is processed,
				// dropping 2 rows in 10; with 0 percent nothing is dropped.
				if (rows > 10 * (1 - _lost_ticks_percent / 100))
				{
					if (rows <= min_threshold)
						continue;
					rows = 1;
				}

				_group_bests.run_mbp_row(row, ref amt_mbp_changes, ref curr_level_info_ask, ref curr_level_info_bid,
					ref amt_mbp_changes_ask, ref amt_mbp_changes_bid, ref t_m_calc_matrix_line,
					ref t_m_calc_matrix_line_bid);

				if (row.Book != null)
				{
					// считаем не середину между двумя ценами, а размер в бидах и асках на этом уровне
					// ask side
					if (_asks_info.Count != 0)
					{
						// Still on the same ask level, so only the row offset advances.
						if (curr_level_info_ask.level_num == prev_level_num_ask)
						{
							i_ask++;
						}
						else
						{
							// A pending Buy order is judged when the ask level it was waiting on
							// ends: right if the ask price was below next_best, i.e. the ask then
							// moved up.
							if (prev_level_num_ask >= 0 && payup_order_time_bid != DateTime.MinValue)
							{
								LevelInfo level_info = _group_bests.asks_info[prev_level_num_ask];
								TimeSpan level_length = level_info.e_time - level_info.s_time;
								TimeSpan time_to_end = level_info.e_time - payup_order_time_bid;
								PayupPrediction time_prediction = new PayupPrediction()
								{
									side = Side.Buy,
									l_info = level_info,
									order_time = payup_order_time_bid,
									level_length_mls = level_length.TotalMilliseconds,
									time_to_end_mls = time_to_end.TotalMilliseconds,
									correct = (level_info.price < level_info.next_best)
								};
								_payup_predictions.Add(time_prediction);
								payup_order_time_bid = DateTime.MinValue;
							}

							// New ask level: offset, imbalance points and start time are reset,
							// with the start time taken from packet_time.
							i_ask = 0;
							prev_level_num_ask = curr_level_info_ask.level_num;
							curr_level_info_ask.imbalance_points = new List<ImbalancePoint>();
							curr_level_info_ask.s_time =
								_bests_mbp[curr_level_info_ask.row_num + i_ask].packet_time;
						}
					}

					// bids-side
					if (_bids_info.Count != 0)
					{
						// Still on the same bid level.
						if (curr_level_info_bid.level_num == prev_level_num_bid)
						{
							i_bid++;
						}
						else
						{
							// A pending Sell order is judged when the bid level ends: right if the
							// bid price was above next_best, i.e. the bid then moved down.
							if (prev_level_num_bid >= 0 && payup_order_time_ask != DateTime.MinValue)
							{
								LevelInfo level_info = _group_bests.bids_info[prev_level_num_bid];
								TimeSpan level_length = level_info.e_time - level_info.s_time;
								TimeSpan time_to_end = level_info.e_time - payup_order_time_ask;
								PayupPrediction time_prediction = new PayupPrediction()
								{
									side = Side.Sell,
									l_info = level_info,
									order_time = payup_order_time_ask,
									level_length_mls = level_length.TotalMilliseconds,
									time_to_end_mls = time_to_end.TotalMilliseconds,
									correct = (level_info.price > level_info.next_best)
								};
								_payup_predictions.Add(time_prediction);
								payup_order_time_ask = DateTime.MinValue;
							}

							// New bid level resets its offset, imbalance points and start time.
							i_bid = 0;
							prev_level_num_bid = curr_level_info_bid.level_num;
							curr_level_info_bid.imbalance_points = new List<ImbalancePoint>();
							curr_level_info_bid.s_time =
								_bests_mbp[curr_level_info_bid.row_num + i_bid].packet_time;
						}
					}

					//imbalance calculation, payup calculation
					if (_asks_info.Count != 0 && _bids_info.Count != 0)
					{
						// Needs both sides to have levels because the ratio reads the current
						// bests row of each.
						var bid_size = _bests_mbp[curr_level_info_bid.row_num + i_bid].bid_size;
						var ask_size = _bests_mbp[curr_level_info_ask.row_num + i_ask].ask_size;
						// Ranges from -1 to 1; e.g. bid 300 and ask 100 give 0.5. If both sizes
						// are 0 the double division yields NaN, which falls through to Undefined
						// below.
						double imbalance = ((double)bid_size - (double)ask_size) / (bid_size + ask_size);
						Side side;
						// The sign picks the heavier side and the ratio is stored as a magnitude,
						// so bid 100 against ask 300 gives Sell with 0.5.
						if (imbalance > 0)
						{
							side = Side.Buy;
						}
						else if (imbalance < 0)
						{
							side = Side.Sell;
							imbalance = -imbalance;
						}
						else
						{
							side = Side.Undefined;
						}

						// A Buy imbalance is stored on the bid level and a Sell imbalance on the
						// ask level; an exact balance stores nothing.
						if (side == Side.Buy)
						{
							//bids on level are changed
							if (curr_level_info_bid.level_num == prev_level_num_bid)
							{
								ImbalancePoint new_imbalance_point = new ImbalancePoint();
								// Time of the point is milliseconds since the bid level started,
								// both read from packet_time.
								DateTime row_packet_timestamp_bid =
									_bests_mbp[curr_level_info_bid.row_num + i_bid].packet_time;
								TimeSpan new_point_time_bid =
									row_packet_timestamp_bid - curr_level_info_bid.s_time;
								new_imbalance_point.time = new_point_time_bid.TotalMilliseconds;
								new_imbalance_point.bid_size = bid_size;
								new_imbalance_point.ask_size = ask_size;
								new_imbalance_point.imbalance_ratio = imbalance;
								curr_level_info_bid.e_time = row_packet_timestamp_bid;

								curr_level_info_bid.imbalance_points.Add(new_imbalance_point);
								// A new order is considered only while neither side has one
								// pending, so at most one payup order exists at a time.
								if (payup_order_time_bid == DateTime.MinValue &&
									payup_order_time_ask == DateTime.MinValue)
									if (payup_prediction(Side.Buy, curr_level_info_bid) !=
										PredictionType.None)
										payup_order_time_bid = curr_level_info_bid.e_time;
							}
							else
							{
								ImbalancePoint new_imbalance_point = new ImbalancePoint();
								new_imbalance_point.time = 0;
								new_imbalance_point.bid_size = bid_size;
								new_imbalance_point.ask_size = ask_size;
								new_imbalance_point.imbalance_ratio = imbalance;
								curr_level_info_bid.imbalance_points.Add(new_imbalance_point);
							}
						}
						else if (side == Side.Sell)
						{
							//asks on level are changed
							if (curr_level_info_ask.level_num == prev_level_num_ask)
							{
								ImbalancePoint new_imbalance_point = new ImbalancePoint();
								// Same point construction on the ask level when sellers outweigh
								// buyers.
								DateTime row_packet_timestamp_ask =
									_bests_mbp[curr_level_info_ask.row_num + i_ask].packet_time;
								TimeSpan new_point_time_ask =
									row_packet_timestamp_ask - curr_level_info_ask.s_time;
								new_imbalance_point.time = new_point_time_ask.TotalMilliseconds;
								new_imbalance_point.bid_size = bid_size;
								new_imbalance_point.ask_size = ask_size;
								new_imbalance_point.imbalance_ratio = imbalance;
								curr_level_info_ask.e_time = row_packet_timestamp_ask;

								curr_level_info_ask.imbalance_points.Add(new_imbalance_point);
								// The Sell signal sets the ask-side order time, which is later
								// judged when the bid level ends.
								if (payup_order_time_bid == DateTime.MinValue &&
									payup_order_time_ask == DateTime.MinValue)
									if (payup_prediction(Side.Sell, curr_level_info_ask) !=
										PredictionType.None)
										payup_order_time_ask = curr_level_info_ask.e_time;
							}
							else
							{
								ImbalancePoint new_imbalance_point = new ImbalancePoint();
								new_imbalance_point.time = 0;
								new_imbalance_point.bid_size = bid_size;
								new_imbalance_point.ask_size = ask_size;
								new_imbalance_point.imbalance_ratio = imbalance;
								curr_level_info_ask.imbalance_points.Add(new_imbalance_point);
							}
						}
					}
				}
			}

			return _payup_predictions;
		}

		/// <summary>
		/// Runs the order-distribution prediction on MBO rows: on every row within a level, the
		/// side's max order size, first-bin count and histogram variance feed
		/// mbo_top_orders_prediction, and the result overwrites the current prediction. When a new
		/// level starts, the prediction from the previous level's last row is scored against the
		/// move into the new level.
		/// </summary>
		public PredictionStat run_over_mbo()
		{
			LevelInfo curr_level_info_ask = new LevelInfo();
			int i_ask = 0;
			LevelInfo curr_level_info_bid = new LevelInfo();
			int i_bid = 0;
			int amt_mbo_changes = 0;
			int amt_mbo_changes_bid = 0;
			int amt_mbo_changes_ask = 0;
			int t_m_calc_matrix_line = 0;
			int t_m_calc_matrix_line_bid = 0;
			// Holds only the latest row's prediction; it is not cleared after scoring, so it
			// carries into the new level until that level's next row overwrites it.
			PredictionType current_mbo_top_difference_ask = PredictionType.None;
			int prev_level_num_ask = -1;
			PredictionType current_mbo_top_difference_bid = PredictionType.None;
			int prev_level_num_bid = -1;
			PredictionStat mbo_prediction_stat = new PredictionStat();

			foreach (var row in _data_stream)
			{
				//ask
				_group_bests.run_mbo_row(row, ref amt_mbo_changes, ref curr_level_info_ask, ref curr_level_info_bid,
					ref amt_mbo_changes_ask, ref amt_mbo_changes_bid, ref t_m_calc_matrix_line,
					ref t_m_calc_matrix_line_bid);
				if (row.MboFixedBook != null)
				{
					//prediction
					if (_asks_info.Count != 0)
					{
						LevelPoint new_level_point = new LevelPoint();

						// Same level as before, so the row's features come from the next offset
						// into bests_mbo.
						if (curr_level_info_ask.level_num == prev_level_num_ask)
						{
							i_ask++;
							new_level_point.max_order_size =
								_bests_mbo[curr_level_info_ask.row_num + i_ask].ask_max_order_size;
							new_level_point.first_bin_count =
								_bests_mbo[curr_level_info_ask.row_num + i_ask].ask_first_bin_count;
							new_level_point.histogram_variance =
								_bests_mbo[curr_level_info_ask.row_num + i_ask].ask_histogram_variance;
							// Each row replaces the prediction, so only the last row of a level is
							// scored.
							current_mbo_top_difference_ask =
								mbo_top_orders_prediction(QuoteSide.Ask, new_level_point);
						}
						else
						{
							// On a new level the features of its first row are read, but the
							// scoring below uses the prediction kept from the previous level.
							i_ask = 0;
							prev_level_num_ask = curr_level_info_ask.level_num;
							new_level_point.max_order_size =
								_bests_mbo[curr_level_info_ask.row_num + i_ask].ask_max_order_size;
							new_level_point.first_bin_count =
								_bests_mbo[curr_level_info_ask.row_num + i_ask].ask_first_bin_count;
							new_level_point.histogram_variance =
								_bests_mbo[curr_level_info_ask.row_num + i_ask].ask_histogram_variance;

							//вызов предсказания для предпоследнего уровня
							check_prob_mbo_prediction(curr_level_info_ask, current_mbo_top_difference_ask,
								ref mbo_prediction_stat);
						}
					}

					//bids
					if (_bids_info.Count != 0)  //есть информация о биддах
					{
						LevelPoint new_level_point = new LevelPoint();

						// Bids follow the same per-row prediction and per-level scoring as asks.
						if (curr_level_info_bid.level_num == prev_level_num_bid)       // обновление текущего уровня цен, в котором мы находимся
						{
							i_bid++;
							new_level_point.max_order_size =
								_bests_mbo[curr_level_info_bid.row_num + i_bid].bid_max_order_size;
							new_level_point.first_bin_count =
								_bests_mbo[curr_level_info_bid.row_num + i_bid].bid_first_bin_count;
							new_level_point.histogram_variance =
								_bests_mbo[curr_level_info_bid.row_num + i_bid].bid_histogram_variance;
							current_mbo_top_difference_bid =
								mbo_top_orders_prediction(QuoteSide.Bid, new_level_point);
						}
						else
						{
							// New bid level: the offset is reset before the kept bid prediction is
							// scored.
							i_bid = 0;
							prev_level_num_bid = curr_level_info_bid.level_num;
							new_level_point.max_order_size =
								_bests_mbo[curr_level_info_bid.row_num + i_bid].bid_max_order_size;
							new_level_point.first_bin_count =
								_bests_mbo[curr_level_info_bid.row_num + i_bid].bid_first_bin_count;
							new_level_point.histogram_variance =
								_bests_mbo[curr_level_info_bid.row_num + i_bid].bid_histogram_variance;

							//вызов предсказания для предпоследнего уровня
							check_prob_mbo_prediction(curr_level_info_bid, current_mbo_top_difference_bid,
								ref mbo_prediction_stat);
						}
					}
				}
			}

			return mbo_prediction_stat;
		}


		/// <summary>
		/// Picks the most likely next level type from the ask matrix row for prev_level_type and
		/// turns it into a direction. Zero entries are skipped and ties keep the earlier enum value
		/// because the comparison is strict. UpDown or DownDown as the winner gives Down; anything
		/// else, including an all-zero row that leaves max_index at None, gives Up.
		/// </summary>
		private PredictionType prob_prediction(LevelType prev_level_type)
		{
			LevelType max_index = LevelType.None;
			Double max_transition = 0;
			Double min_transition = 1;
			int prev_level_type_int = (int)prev_level_type;

			foreach (LevelType curr_level_type in Enum.GetValues(typeof(LevelType)))
			{
				if (curr_level_type == LevelType.None) //тут: None - 0, Ud - 1, Db - 2, Uu - 3, Dd - 4
					continue;
				int curr_level_type_int = (int)curr_level_type;
				double transition_value =
					_t_matrix_ask[prev_level_type_int - 1, curr_level_type_int -
																1]; //смотрим на строку t_maxtix, каждый эл-т строкрии – вероятность перехода в другое состояние
				// Zero probabilities never count as the maximum.
				if (transition_value == 0)
					continue;
				if (transition_value < min_transition)
					min_transition = transition_value;
				// Only strictly larger values replace the current best, so e.g. for a row of {0.1,
				// 0.4, 0.4, 0.1} the first 0.4 wins.
				if (transition_value > max_transition)
				{
					max_transition = transition_value;
					max_index = curr_level_type;
				}
			}

			PredictionType res;
			// Only two outcomes exist here: this method never returns None.
			if (max_index == LevelType.UpDown || max_index == LevelType.DownDown)
				res = PredictionType.Down;
			else
				res = PredictionType.Up;
			return res;
		}

		/// <summary>
		/// Overrides a direction using the level's latest point size: for asks an Up becomes Down
		/// when the size exceeds 100 and a Down becomes Up when it is under 10; for bids the same
		/// bounds flip Down to Up and Up to Down. For instance, an ask Up with size 150 returns
		/// Down. It reads the last point, so the level must have at least one.
		/// </summary>
		private PredictionType size_prediction(QuoteSide side, LevelInfo level, PredictionType prediction)
		{
			var new_size = level.points[level.points.Count - 1].size;

			switch (side)
			{
				case QuoteSide.Ask:
					switch (prediction)
					{
						case PredictionType.None:
							break;
						case PredictionType.Up:
							if (new_size > max_threshold)
								prediction = PredictionType.Down;
							break;
						case PredictionType.Down:
							if (new_size < min_threshold)
								prediction = PredictionType.Up;
							break;
						default:
							throw new ArgumentOutOfRangeException(nameof(prediction), prediction, null);
					}

					break;
				case QuoteSide.Bid:
					switch (prediction)
					{
						case PredictionType.None:
							break;
						case PredictionType.Down:
							if (new_size > max_threshold)
								prediction = PredictionType.Up;
							break;
						case PredictionType.Up:
							if (new_size < min_threshold)
								prediction = PredictionType.Down;
							break;
						default:
							throw new ArgumentOutOfRangeException(nameof(prediction), prediction, null);
					}

					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(side), side, null);
			}

			return prediction;
		}

		/// <summary>
		/// Signals when a level's size has fallen by more than _drop_threshold relative to its
		/// peak: with a peak size of 200 and a max drop of 150 the ratio is 0.75, which passes a
		/// threshold of 0.5. An ask drop gives Up and a bid drop gives Down; otherwise None is
		/// returned.
		/// </summary>
		private PredictionType time_prediction(QuoteSide side, LevelInfo level)
		{
			PredictionType ret = PredictionType.None;

			var max_size = level.points.Max(o => o.size);
			// The drop is cast to double so the ratio is a fraction rather than integer division.
			var drop = ((double)AnalyzeBests.get_max_drop(level.points) / max_size);
			// A null threshold makes this comparison false, so the method returns None.
			if (drop > _drop_threshold)
			{
				switch (side)
				{
					case QuoteSide.Ask:
						// Проверь, если аск - покупают, то будет ап
						//Сначало всегда должны большие объемы, потом маленькие (объемы цены)
						ret = PredictionType.Up;
						break;
					case QuoteSide.Bid:
						// Проверь, если бид - продают, то будет даун
						ret = PredictionType.Down;
						break;
					default:
						throw new ArgumentOutOfRangeException(nameof(side), side, null);
				}
			}

			return ret;
		}
		


		/// <summary>
		/// Signals from the level's latest imbalance point: a ratio above _imbalance_criteria gives
		/// Up for Buy and Down for Sell, e.g. 0.6 against 0.5 on a Buy level returns Up. The level
		/// must already hold at least one imbalance point.
		/// </summary>
		private PredictionType payup_prediction(Side side, LevelInfo level)
		{
			PredictionType ret = PredictionType.None;

			var imbalance = level.imbalance_points[level.imbalance_points.Count - 1].imbalance_ratio;
			// The ratio is stored as a magnitude, so one positive bound serves both sides; a null
			// criterion or an Undefined side returns None.
			if (imbalance > _imbalance_criteria && side != Side.Undefined)
			{
				switch (side)
				{
					case Side.Buy:
						
						// Проверь, если в стакане покупателей был перевес к продавцам
						//Все покупатели ждут пока цена упадет на 1 тик. Может кто-то из них сдвинуется на уровень вниз
						ret = PredictionType.Up;
						break;
					case Side.Sell:
						
						// Проверь, если в стакане продавцов был перевес к покупателям
						//Все продавцы ждут пока цена поднимется 1 тик. Может произойти подписка
						ret = PredictionType.Down;
						break;
					default:
						throw new ArgumentOutOfRangeException(nameof(side), side, null);
				}
			}

			return ret;
		}

		/// <summary>
		/// Adds one count to prediction_stat for a level just entered: None counts as do_nothing,
		/// otherwise the prediction is checked against whether the level's price rose above
		/// prev_best.
		/// </summary>
		private void check_prob_mbo_prediction(LevelInfo test_level, PredictionType prediction,
			ref PredictionStat prediction_stat)
		{
			if (prediction != PredictionType.None)
			{
				// A price equal to prev_best falls into the else branch and is treated as a down
				// move.
				if (test_level.price > test_level.prev_best)
				{
					if (prediction == PredictionType.Up)
					{
						prediction_stat.true_up += 1;
					}
					else
					{
						prediction_stat.false_down += 1;
					}
				}
				else
				{
					if (prediction == PredictionType.Down)
					{
						prediction_stat.true_down += 1;
					}
					else
					{
						prediction_stat.false_up += 1;
					}
				}
			}
			else
			{
				// No prediction was made for this level, so nothing is judged right or wrong.
				prediction_stat.do_nothing += 1;
			}
		}

		/// <summary>
		/// Scores three features of a level point: histogram variance under 20 gives +60, first bin
		/// count under 100 gives +40 and max order size under 300 gives +30, each otherwise
		/// negative. A total above 50 or below -50 is a signal: 60+40-30 = 70 passes, while
		/// 60-40+30 = 50 does not because the bounds are strict, so a signal needs the first two
		/// scores to agree. For asks a positive total means Up, for bids Down.
		/// </summary>
		private PredictionType mbo_top_orders_prediction(QuoteSide side, LevelPoint level_point)
		{
			PredictionType ret = PredictionType.None;
			int score1 = level_point.histogram_variance < 20 ? 60 : -60;
			int score2 = level_point.first_bin_count < max_threshold ? 40 : -40;
			int score3 = level_point.max_order_size < 300 ? 30 : -30;
			switch (side)
			{
				// Bid totals map to the opposite directions from ask totals.
				case QuoteSide.Bid:
					if (score1 + score2 + score3 > 50)
					{
						ret = PredictionType.Down;
					}
					else if (score1 + score2 + score3 < -50)
					{
						ret = PredictionType.Up;
					}

					break;
				case QuoteSide.Ask:
					if (score1 + score2 + score3 > 50)
					{
						ret = PredictionType.Up;
					}
					else if (score1 + score2 + score3 < -50)
					{
						ret = PredictionType.Down;
					}

					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(side), side, null);
			}

			return ret;
		}
	}
}
