/*
 * Next calls the steps in order until one hands back a callback. It then wraps that callback's
 * handlers, so that success resumes Next and failure ends the chain, and returns. Once no steps
 * remain, it fires the success handler that Run stored in m_Callback. The step's own handlers
 * still run first, inside the wrappers.
 */
using System;
using System.Collections.Generic;

namespace GameMessages
{
    // Runs asynchronous steps one after another: each step starts when the callback the previous one returned succeeds.
    public class GameAsyncSequence
    {
        private List<Func<GameAsyncCallback>> m_Steps = new List<Func<GameAsyncCallback>>();
        private GameAsyncCallback m_Callback;
        private int m_Index;
        private bool m_Done;

        public void Add(Func<GameAsyncCallback> step)
        {
            m_Steps.Add(step);
        }

        // Returns null when every step finished at once (a step that returns null is finished).
        public GameAsyncCallback Run(Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFail = null)
        {
            m_Callback = new GameAsyncCallback();
            m_Callback.onSuccess = onSuccess;
            m_Callback.onFailure = onFail;
            m_Index = 0;
            Next();
            // If every step finished during Next, m_Done is already true; otherwise the caller
            // gets m_Callback, whose handlers fire later.
            return m_Done ? null : m_Callback;
        }

        private void Next()
        {
            while (m_Index < m_Steps.Count)
            {
                // m_Index moves on before the step is called, so a later Next from a wrapped
                // onSuccess starts at the following step.
                GameAsyncCallback cb = m_Steps[m_Index++]();
                if (cb != null)
                {
                    // Captured before reassignment, so each wrapper calls the step's original
                    // handler rather than itself.
                    Delegates.VoidCallback success = cb.onSuccess;
                    Delegates.VoidCallback failure = cb.onFailure;
                    cb.onSuccess = () =>
                    {
                        if (success != null)
                        {
                            success();
                        }
                        Next();
                    };
                    cb.onFailure = () =>
                    {
                        if (failure != null)
                        {
                            failure();
                        }
                        // Failure does not call Next, so the remaining steps never run.
                        m_Done = true;
                        if (m_Callback.onFailure != null)
                        {
                            m_Callback.onFailure();
                        }
                    };
                    // The loop stops here; the wrapped onSuccess resumes it later.
                    return;
                }
            }

            m_Done = true;
            if (m_Callback.onSuccess != null)
            {
                m_Callback.onSuccess();
            }
        }
    }
}
