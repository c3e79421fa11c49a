#!/usr/bin/env python3
# Rewrites build/LeftOut.props: builds the game, leaves out every first-commit-tree file that has a
# compile error (with its first error as the reason), and repeats until the build is clean.
import os, re, subprocess, sys
root = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
props = os.environ.get('LEFTOUT_PROPS') or os.path.join(root, 'build', 'LeftOut.props')
err = re.compile(r'^(/[^(]+)\((\d+),\d+\): error (CS\d+): (.*?) \[')

def write(left):
    with open(props, 'w') as f:
        f.write('<Project>\n  <!-- First-commit files not in the build yet: each with the first error that stops it. -->\n  <ItemGroup>\n')
        for path in sorted(left):
            why = left[path].replace('--', '-').replace('&', 'and').replace('<', '(').replace('>', ')')
            f.write('    <Compile Remove="%s" /> <!-- %s -->\n' % (path, why))
        f.write('  </ItemGroup>\n</Project>\n')

left = {}
if '--keep' in sys.argv and os.path.exists(props):
    for m in re.finditer(r'Remove="([^"]+)" /> <!-- (.*) -->', open(props).read()):
        left[m.group(1)] = m.group(2)
for rounds in range(40):
    write(left)
    out = subprocess.run(['dotnet', 'build', os.path.join(root, 'Assembly-CSharp.csproj'), '-v', 'q', '-nologo', '-p:LeftOutProps=' + props],
                         capture_output=True, text=True).stdout
    new = {}
    for line in out.splitlines():
        m = err.match(line.strip())
        if not m:
            continue
        rel = os.path.relpath(m.group(1), root)
        if not (rel.startswith('001_Assets/') or rel.startswith('002_SDKConfigAdapters/')):
            sys.exit('error outside the game files: ' + line)
        if rel not in left and rel not in new:
            new[rel] = '%s %s' % (m.group(3), m.group(4)[:150])
    if not new:
        break
    left.update(new)
    print('round %d: %d more left out, %d in all' % (rounds, len(new), len(left)), flush=True)
print('left out %d files' % len(left))
