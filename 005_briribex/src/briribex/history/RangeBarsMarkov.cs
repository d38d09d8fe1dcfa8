/*
 * Builds, normalizes and saves a range-bar transition matrix for fixed backward and forward window
 * lengths. The constructor takes the data path from configuration and creates the matrices folder
 * if needed. calc_matrix loads one file from the CDP folder, counts transitions through
 * Probability.count_range_bars_cond_prob and fills both matrix properties, which save_matrix_abs
 * and save_matrix_prob then write. calc_matrix must run before either save call, because until
 * then both properties are null.
 */
using System.Linq;
using briribex.config;
using pelvario.config;

namespace briribex.history
{
    public class RangeBarsMarkov
    {
        private const string matrices_dir = "matrices";

        private readonly string _data_path;
        private readonly int _backward_chain_length;
        private readonly int _forward_chain_length;

        public int[,] t_matrix { get; private set; }
        public double[,] t_matrix_prob { get; private set; }

        public RangeBarsMarkov( int backwardChainLength, int forwardChainLength)
        {
            _data_path = Configuration.get<briribex.config.System>().data_path;
            _backward_chain_length = backwardChainLength;
            _forward_chain_length = forwardChainLength;

            System.IO.Directory.CreateDirectory( _data_path + "/" + matrices_dir );
        }

        public void calc_matrix(string file_name)
        {
            var range_bars_data = FileUtils.load_range_bars_to_chars( _data_path + "/CDP/" + file_name );

            var data = range_bars_data.ToList();

            // Passing Count-1 as end_row keeps end_row inside the data, so the all-zero early
            // return in count_range_bars_cond_prob is not taken.
            t_matrix = Probability.count_range_bars_cond_prob( data, 0, data.Count-1, _backward_chain_length, _forward_chain_length );

            var t_arr_row = t_matrix.GetLength(0);
            var t_arr_col = t_matrix.GetLength(1);
            t_matrix_prob = new double[ t_arr_row, t_arr_col ];

            // Each row is divided by its own sum, giving the probability of each forward pattern
            // after that backward pattern. A row with no observations sums to 0, and its cells
            // become NaN through 0/0.0.
            for( var i = 0; i < t_arr_row; i++ )
            {
                var total_number = 0.0;
                for( var j = 0; j < t_arr_col; j++ )
                {
                    total_number += t_matrix[ i, j ];
                }

                for( var j = 0; j < t_arr_col; j++ )
                {
                    t_matrix_prob[ i, j ] = t_matrix[ i, j ] / total_number;
                }
            }
        }

        public void save_matrix_abs(string file_name)
        {
            FileUtils.save_range_bars_matrix( _data_path + "/" + matrices_dir +  "/" + file_name, t_matrix );
        }

        public void save_matrix_prob(string file_name)
        {
            FileUtils.save_range_bars_matrix( _data_path + "/" + matrices_dir + "/" + file_name, t_matrix_prob );
        }
    }
}
