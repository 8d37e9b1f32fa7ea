using UnityEngine;

namespace SimpleAI
{
	/// <summary>
	/// Keeps one blocked flag per grid cell on top of the Grid layout. Cells outside the grid count
	/// as blocked.
	/// </summary>
	public class SolidityGrid : Grid
	{
		private bool[,] m_solidList;
				
		/// <summary>
		/// Init this instance.
		/// </summary>
		public override void Awake(Vector3 origin, int numRows, int numCols, float cellSize, bool show)
		{
			base.Awake(origin, numRows, numCols, cellSize, show);
			// Indexed [col, row], columns first, as every lookup below is. All cells start open.
			m_solidList = new bool[numCols, numRows];
			for(int col = 0; col < numCols; ++col)
			{
				for(int row = 0; row < numRows; ++row)
				{
					m_solidList[col,row] = false;
				}
			}
		}
		
		/// <summary>
		/// Sets the solidity.
		/// </summary>
		/// <param name='solidityList'>
		/// Solidity grid.
		/// </param>
		public void SetSolidity(bool[,] solidityList)
		{
			// Copies the array, so later edits by the caller do not change the grid. It must be
			// sized [numCols, numRows], and a null argument throws.
			m_solidList = (bool[,])(solidityList.Clone());
		}
		
		/// <summary>
		/// Sets the solidity.
		/// </summary>
		/// <param name='bSolid'>
		/// If set to <c>true</c> b solid.
		/// </param>
		public void SetSolidity(int cellIndex, bool bSolid)
		{
			// An index outside the grid is ignored rather than raising an error.
			if (!this.IsInBounds(cellIndex))
			{
				return;
			}
			
			int col = this.GetColumn(cellIndex);
			int row = this.GetRow(cellIndex);
			m_solidList[col, row] = bSolid;
		}
		
		/// <summary>
		/// Sets the solidity.
		/// </summary>
		/// <param name='bSolid'>
		/// If set to <c>true</c> b solid.
		/// </param>
		public void SetSolidity(Vector3 cellPos, bool bSolid)
		{
			int cellIndex = this.GetCellIndex(cellPos);
			SetSolidity(cellIndex, bSolid);
		}
		
		/// <summary>
		/// Determines whether this instance is blocked the specified pos.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is blocked the specified pos; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='pos'>
		/// Position.
		/// </param>
		public bool IsBlocked(Vector3 pos)
		{
			int index = this.GetCellIndex(pos);
			bool bInBounds = this.IsInBounds(index);
			if (!bInBounds)
			{
				// Off-grid positions report blocked rather than open.
				return true;
			}
			int col = this.GetColumn(index);
			int row = this.GetRow(index);
			return m_solidList[col, row];
		}
		
		/// <summary>
		/// Determines whether this instance is blocked the specified index.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is blocked the specified index; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='index'>
		/// Cell index.
		/// </param>
		public bool IsBlocked(int index)
		{
			int row = GetRow(index);
			int col = GetColumn(index);
			// Bounds are checked on the derived column and row, not on the raw index.
			if (!IsInBounds(col,row))
			{
				return true;
			}
			return m_solidList[col,row];
		}
	}
}
