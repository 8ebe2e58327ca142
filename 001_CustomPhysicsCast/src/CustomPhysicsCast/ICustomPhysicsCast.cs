/*
 * Declares a cast's setup, run and debug drawing, plus a RayHit event.
 */
using System;

namespace CustomPhysicsCast
{
    public interface ICustomPhysicsCast
    {
        event EventHandler<BaseCustomPhysicsCastArgs> RayHit;

        void Initialize();

        void Cast();

        void DrawDebug();
    }
}
