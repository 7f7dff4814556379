using UnityEngine;
namespace Utils{
	
	/// <summary>
	/// Math Utils
	/// </summary>
	public class Math {
		/// <summary>
		/// Representação de uma Reta
		/// </summary>
		public class Line {

			public Line(){}
			/// <summary>
			/// Instancia uma Representação de reta atraves de dois pontos
			/// </summary>
			/// <param name="x0">Coordenada X do ponto 1</param>
			/// <param name="y0">Coordenada Y do ponto 1</param>
			/// <param name="x1">Coordenada X do ponto 2</param>
			/// <param name="y1">Coordenada Y do ponto 2</param>
			public Line(float x0, float y0, float x1, float y1){
				Set(x0, y0, x1, y1);
			}

			/// <summary>
			/// Instancia uma Representação de reta atraves de dois pontos
			/// </summary>
			/// <param name="p0">Origem da reta</param>
			/// <param name="p1">Extremidade da reta</param>
			public Line(Vector2 p0, Vector3 p1){
				// Only x and y of p1 are used; z is ignored.
				Set (p0.x, p0.y, p1.x, p1.y);
			}

			/// <summary>
			/// Slope of y = m*x + b.
			/// </summary>
			public float m{
				get;
				set;
			}

			public float b{
				get;
				set;
			}

			/// <summary>
			/// Definir Coeficiente e Intercepções dados os pontos
			/// </summary>
			/// <param name="x0">Coordenada X do ponto 1</param>
			/// <param name="y0">Coordenada Y do ponto 1</param>
			/// <param name="x1">Coordenada X do ponto 2</param>
			/// <param name="y1">Coordenada Y do ponto 2</param>
			public void Set(float x0, float y0, float x1, float y1){
				// A vertical line (x0 == x1) gets slope 0, so it is stored as the horizontal line
				// through y0. Example: (0,0) and (2,4) give m = 2, b = 0.
				float f = x1 - x0;
				if (f == 0) {
					m = 0;
				} else {
					m = (y1 - y0) / f;
				}
				b = y0 - m * x0;  
			}

			/// <summary>
			/// Definir Coeficiente e Intercepções dados dois pontos
			/// </summary>
			/// <param name="p0">Origem da reta</param>
			/// <param name="p1">Extremidade da reta</param>
			public void Set(Vector2 p0, Vector3 p1){
				Set(p0.x, p0.y, p1.x, p1.y);
			}

		}
			

		/// <summary>
		/// Intercepção de duas retas
		/// </summary>
		/// <returns>Ponto de intercepção das duas retas</returns>
		/// <param name="r0">Representação da reta 1</param>
		/// <param name="r1">Representação da reta 2</param>
		public static Vector2 Intersection(Line r0, Line r1){
			// Parallel lines (equal m) divide by zero in float, giving infinity or NaN rather than
			// an exception. Example: y = 2x and y = -x + 3 give x = 3/3 = 1, y = 2.
			float _x = (r1.b - r0.b) / (r0.m - r1.m);
			return new Vector2 (_x, _x * r0.m + r0.b);
		}


		/// <summary>
		/// Intercepção de duas retas
		/// </summary>
		/// <param name="r0">Representação da reta 1</param>
		/// <param name="r1">Representação da reta 2</param>
		/// <param name="_v">Saída do resultado</param>
		public static void Intersection(Line r0, Line r1, out Vector2 _v){
			float _x = (r1.b - r0.b) / (r0.m - r1.m);
			_v.x = _x;
			_v.y = _x * r0.m + r0.b;
		}
			
		/// <summary>
		/// Dado as dimensões da imagem inicial e final obter o fator de multipliação
		/// </summary>
		/// <param name="ws">Width Source</param>
		/// <param name="hs">Height Source</param>
		/// <param name="wd">Width Dest</param>
		/// <param name="hd">Height Dest</param>
		/// <returns></returns>
		public static float FitMultiplier(float ws, float hs, float wd, float hd){
			float a1 = ws / hs;
			float a2 = wd / hd;
			// Scale that fits the source inside the destination while keeping the aspect ratio.
			// When the destination is relatively wider, height limits. Example: 100x50 into
			// 300x100 gives a1 = 2, a2 = 3, so 100/50 = 2, and the result is 200x100.
			return a2 > a1 ? hd / hs : wd / ws;
		}
	}
}
